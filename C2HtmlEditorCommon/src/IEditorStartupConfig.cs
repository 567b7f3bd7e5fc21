/*
 * Gathers what the editor needs at startup. It holds the template sets and placeholder prototypes
 * for each of HTML, RTF and plain text, visibility and format switches, the starting mail format,
 * the shared service configuration, help URLs and rule info.
 */
using C2HtmlEditorSupport;
using ER.Shared.Placeholders;
using Common;
using ER.Shared.Settings;

namespace C2HtmlEditor.Common
{
    public interface IEditorStartupConfig
    {
        CDisclaimerTemplatesHtml TemplatesHtml { get;}
        CDisclaimerTemplatesPureText TemplatesPureText { get; }
        CDisclaimerTemplatesRTF TemplatesRtf { get; }
        bool InfoLabelsVisible { get; set;}
        bool ShowPreviewButton { get; set; }
        /// <summary>
        /// Unlike the neighbouring flags, this one has no setter.
        /// </summary>
        bool EnableInsertPictures { get; }
        bool SignaturesPanelVisible { get; set; }
        bool RTFEnabled { set; get;}
        bool PlainTextEnabled { set; get; }
        IPlaceholdersPrototypes PlaceholdersPrototypesHtml { get; }
        IPlaceholdersPrototypes PlaceholdersPrototypesRTF { get; }
        IPlaceholdersPrototypes PlaceholdersPrototypesPureText { get; }

        EnumMailFormat EditorStartupFormat { get; }
        IServiceCommonConfig CommonConfig { get; }
        IEditorStartupConfigUrls Urls { get; }
        IEditorRuleInfo RuleInfo { get; }
    }
}
