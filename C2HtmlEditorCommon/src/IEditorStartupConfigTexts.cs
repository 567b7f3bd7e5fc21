/*
 * Returns customized editor texts keyed by EnumEditorCustomizableTexts through an out parameter.
 */
namespace C2HtmlEditor.Common
{
    public interface IEditorStartupConfigTexts
    {
        bool GetEditorCustomizableText (EnumEditorCustomizableTexts textId, out string strText);
    }
}
