using System.Net;

namespace C2HtmlEditorSupport
{
  /// <summary>
  /// Writes the HTML of a placeholder as the editor's design view shows it:
  /// &lt;span class="placeholder" alt="BLOB"&gt;{Display Name}&lt;/span&gt;, which
  /// C2Common.CHtmlHelpers.IsPlaceholderTag and the HTML parsers read back.
  /// </summary>
  public class CControlHtmlDesignViewSupport
  {
    /// <summary>
    /// The blob goes into the alt attribute as it is (it holds no quote or white space); the
    /// display name is HTML-encoded.
    /// </summary>
    public string GeneratePlaceholderHtmlCode( string strDisplayName, string strBlob)
    {
      return string.Format( "<span class=\"placeholder\" alt=\"{0}\">{{{1}}}</span>", strBlob, WebUtility.HtmlEncode( strDisplayName));
    }

    /// <summary>
    /// The opening RT tag, shown as {RT}.
    /// </summary>
    public string GenerateRtOpenTagHtmlCode( string strBlob)
    {
      return GeneratePlaceholderHtmlCode( "RT", strBlob);
    }

    /// <summary>
    /// The closing RT tag, shown as {/RT}.
    /// </summary>
    public string GenerateRtCloseTagHtmlCode( string strBlob)
    {
      return GeneratePlaceholderHtmlCode( "/RT", strBlob);
    }
  }
}
