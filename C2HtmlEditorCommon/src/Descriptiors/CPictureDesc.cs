/*
 * Holds picture settings as plain settable properties. Only Url is set by the constructor, so the
 * others start as null or the enum's default.
 */
using System.Collections.Generic;

namespace C2HtmlEditor.Common.Descriptiors
{
  public class CPictureDesc : IPictureDesc
  {
    public CPictureDesc( string url)
    {
      Url = url;
    }

    #region properties
    
    public string Url { get; set; }

    public string Tooltip { get; set; }
    
    public string Hyperlink { get; set; }
    
    public string Border { get; set; }
    
    public string VSpace { get; set; }
    
    public string HSpace { get; set; }
    
    public EnumImageAlign Align { get; set; }

    public KeyValuePair<string, bool> Width { get; set; }

    public KeyValuePair<string, bool> Height { get; set; }
    #endregion
  }
}
