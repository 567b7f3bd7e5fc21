/*
 * Supplies the editor's user-visible strings from one shared instance. Initialize must run first
 * to pick up customized texts from the startup configuration. Until it runs, or if the
 * configuration does not provide texts, GetText falls back to built-in defaults. Static fields
 * hold the message, caption and tooltip strings, which cannot be customized.
 */
using System.Windows.Forms;
using C2Common.Patterns;
using C2HtmlEditor.Settings;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.Common
{
  public class CDynamicTexts : CSingletonT<CDynamicTexts>
  {
    #region constructors/destructor  
    public CDynamicTexts()
    {
    }

    /// <summary>
    /// If startupConfig does not implement IEditorStartupConfigTexts, the cast yields null and
    /// every lookup uses the defaults. Calling this again replaces the previous configuration.
    /// </summary>
    public void Initialize( IEditorStartupConfig startupConfig)
    {
      m_configTexts = startupConfig as IEditorStartupConfigTexts;
    }
    #endregion

    /// <summary>
    /// Assigns the resolved text straight to control.Text, so an unknown id with no configured text
    /// clears the control's text.
    /// </summary>
    public void SetControlText( EnumEditorCustomizableTexts textId, Control control)
    {
      control.Text = GetText( textId);
    }

    /// <summary>
    /// Looks in the configured texts first and returns the value whenever GetEditorCustomizableText
    /// reports success. Only otherwise are the four hard-coded defaults used. Any other id gives an
    /// empty string, never null.
    /// </summary>
    public string GetText( EnumEditorCustomizableTexts textId)
    {
      // Use StartupConfig text if it was defined
      if ( m_configTexts != null)
      {
        string text = null;
        if ( m_configTexts.GetEditorCustomizableText( textId, out text))
        {
          return text;
        }
      }

      // If no text in startup config, use default text   
      switch ( textId)
      {
        case EnumEditorCustomizableTexts.textLoadTemplateFromLibrary:
          return "Load selected template";
        case EnumEditorCustomizableTexts.textDeleteTemplateInLibrary:
          return "Delete selected template";
        case EnumEditorCustomizableTexts.textMainWindowCaption:
          return "Signature/Disclaimer Template Editor";
        case EnumEditorCustomizableTexts.textLibraryCaption:
          return "Library";
      }
      return "";
    }

    /// <summary>
    /// Reuses the main window caption, so customizing that caption also changes the product name.
    /// </summary>
    public string ProductName
    {
      get
      {
        return GetText( EnumEditorCustomizableTexts.textMainWindowCaption);
      }
    }

    #region private data

    /// <summary>
    /// Set only by Initialize. It stays null until then, and null means defaults are used.
    /// </summary>
    private IEditorStartupConfigTexts m_configTexts;

    #endregion

    #region Dynamic Texts

    // Message strings
    public static readonly string IDS_LOSING_CHANGES_CONTINUE = "You are about to lose your changes. Do you want to continue?";

    public static readonly string IDS_HTML_TAB_CAPTION = "HTML";
    public static readonly string IDS_RTF_TAB_CAPTION = "RTF";
    public static readonly string IDS_PLAIN_TEXT_TAB_CAPTION = "Plain Text";

    public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_QUESTION = "Loading this template will overwrite the current signature template defined in the policy.\r\n" +
                                                                  "\r" + // this is new line with empty string
                                                                  "Do you want to continue?";

    public static readonly string IDS_LIBRARY_LOAD_DELETE_GROUP_NAME = "Load/Delete";
    public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP_TITLE = "Load Template";
    public static readonly string IDS_LIBRARY_LOAD_TEMPLATE_TOOLTIP = "Load template from library";
    public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP_TITLE = "Delete";
    public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_BUTTON_TOOLTIP = "Delete template from library";
    public static readonly string IDS_LIBRARY_DELETE_TEMPLATE_QUESTION = "Are you sure you want to delete the selected item?";

    #endregion
  }
}
