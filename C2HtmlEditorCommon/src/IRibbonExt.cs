/*
 * Extends the FluentUI ribbon extension with initialization from the editor startup config.
 */
using C2HtmlEditor.Settings;

namespace C2HtmlEditor.Common
{
    public interface IRibbonExt : FluentUI.RibbonHelpers.IRibbonExt
    {
        void Initialize(IEditorStartupConfig editorConfig);
    }
}
