/*
 * Command carrying a DisclaimerFormat, a SignaturePart and a string value, all set once in the
 * constructor; private setters keep receivers from changing them.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
    public class CCmdImportSignature : ICmd
    {
        public DisclaimerFormat Format
        {
            get;
            private set;
        }
        public SignaturePart Part
        {
            get;
            private set;
        }
        public string Value
        {
            get;
            private set;
        }
        public CCmdImportSignature(DisclaimerFormat format, SignaturePart part, string value)
        {
            Format = format;
            Part = part;
            Value = value;
        }
    }
}
