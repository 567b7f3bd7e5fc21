/*
 * Command carrying a placeholder description; the constructor stores the given reference, and
 * PlaceholderDescPrototype returns that same reference.
 */
using C2Common;
using Common;

namespace C2HtmlEditor.Common.Commands
{
    public class CCmdInsertPlaceholder : ICmd
    {
        IPlaceholderDesc m_placeholderPrototype = null;
        public CCmdInsertPlaceholder(IPlaceholderDesc placeholder)
        {
            m_placeholderPrototype = placeholder;
        }
        public IPlaceholderDesc PlaceholderDescPrototype
        {
            get { return m_placeholderPrototype; }
        }
    };
}
