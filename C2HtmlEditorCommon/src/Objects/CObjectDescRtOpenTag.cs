/*
 * Describes the opening RT marker for the property grid. Its field name is the fixed text "RT",
 * shown read-only under Content, while Browsable(false) hides ID and Parent from the grid. ID
 * starts at 0 until a caller sets it.
 */
using System;
using System.ComponentModel;

namespace C2HtmlEditor.Common.Objects
{
  [Serializable]
  public class CObjectDescRtOpenTag : ISelectedObjectDesc 
  {
    #region constructor/destructor
    public CObjectDescRtOpenTag()
    {
    }
    #endregion

    #region properties
    [Category("Content")]
    [DisplayName("Field Name")]
    [ReadOnly( true)]
    [Description("The text surrounded by RT tags will be dynamically removed if it contains any placeholders that do not have a value in Active Directory.")]
    public string DisplayName
    {
      get 
      { 
        return "RT"; 
      }
    }

    [Browsable( false)]
    public int ID 
    { 
      get 
      { 
        return m_iID; 
      }
      set
      {
        m_iID = value;
      }
    }

    [Browsable(false)]
    public ISelectedObjectDesc Parent { get; set; }
    #endregion

    #region private members
    private int m_iID = 0;
    #endregion
  }
}
