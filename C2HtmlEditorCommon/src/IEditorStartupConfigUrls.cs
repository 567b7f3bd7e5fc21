/*
 * Supplies read-only URL strings: one for date-time formats, help pages for template-editor
 * dialogs such as hyperlink, picture, table and QR code insertion, and two more links.
 */
namespace C2HtmlEditor.Common
{
    public interface IEditorStartupConfigUrls
    {
        string UrlDateTimeFormat { get; }
        string UrlHelpTemplateEditorLibraryRenameItem { get; }
        string UrlHelpTemplateEditorInsertHyperlink { get; }
        string UrlHelpTemplateEditorInsertPicture { get; }
        string UrlHelpTemplateEditorInsertTable { get; }
        string UrlHelpTemplateEditorInsertQRCodeImage { get; }
        string UrlHelpTemplateEditorConvert { get; }
        string UrlADPhotosWithSTS { get; }
        string UrlCalneLiaWithProductSTS { get; }
    }
}
