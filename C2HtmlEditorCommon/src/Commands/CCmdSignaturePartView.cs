/*
 * Command pairing a SignaturePart with a visibility flag; both are fixed at construction by
 * private setters.
 */
using C2Common;

namespace C2HtmlEditor.Common.Commands
{
	public class CCmdSignaturePartView : ICmd
	{
		public SignaturePart SignaturePart
		{
			get;
			private set;
		}
		public bool Visible
		{
			get;
			private set;
		}
		public CCmdSignaturePartView(SignaturePart part, bool visible)
		{
			SignaturePart = part;
			Visible = visible;
		}
	}
}
