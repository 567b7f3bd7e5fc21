/*
 * Keys the customizable editor texts, such as the window caption and panel titles, that
 * IEditorStartupConfigTexts.GetEditorCustomizableText looks up.
 */
namespace C2HtmlEditor.Common
{
    public enum EnumEditorCustomizableTexts
    {
        textMainWindowCaption,
        textTopEditorPanelTitle,
        textBottomEditorPanelTitle,
        textLeftEditorPanelTitle,
        textRightEditorPanelTitle,
        textLoadTemplateFromLibrary,
        textDeleteTemplateInLibrary,
        textLibraryCaption
    }
}
