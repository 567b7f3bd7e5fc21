/*
 * Names the ribbon items: a preview button, four signature sides, and the HTML design and source
 * views.
 */
namespace C2HtmlEditor.Common.Commands
{
    public enum EditorRibbonItems
    {
        CommonPreviewButton,
        CommonSignatureTop,
        CommonSignatureLeft,
        CommonSignatureRight,
        CommonSignatureBottom,
        HtmlDesign,
        HtmlSource
    }
}
