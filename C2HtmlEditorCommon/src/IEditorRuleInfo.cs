/*
 * Exposes read-only rule settings: local picture insertion, template image removal, a display name
 * and a description.
 */
namespace C2HtmlEditor.Common
{
    public interface IEditorRuleInfo
    {
        bool EnableInsertPicturesFromLocalDrive { get; }
        bool RemoveImagesFromTemplate { get; }
        string RuleDisplayName { get; }
        string Description { get; }
    }
}
