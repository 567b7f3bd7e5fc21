/*
 * Represents a placeholder span found by CHtmlParser: the opening span tag, the fragments inside
 * it and the closing tag. The opening tag's alt value is read as a blob and resolved to a
 * placeholder description. Value rebuilds the HTML and swaps a name text such as "{...}" for the
 * placeholder's display name. The inner properties split the contents around that name text, and
 * setting Blob rewrites the alt attribute in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ER.Shared.Html;
using ER.Shared.HtmlDom;
using C2Common;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using ER.Shared.Placeholders.Utils;

namespace C2HtmlEditor.Common.HTML.Parser
{
  [Serializable()]
  public class CTextFragmentPlaceholder : ITextFragment 
  {
    #region members
    static Regex m_regex; 
    private global::Common.IPlaceholderDesc m_placeholder;
    private string m_strBlob = "";
    #endregion

    #region constructor/destructor
    static CTextFragmentPlaceholder()
    {
      // Captures the alt value with or without quotes, stopping at a quote or whitespace.
      string strPattern = @"alt=[""']?(?<groupBlob>[^""'\s]*)['""]?";  

      m_regex = new Regex( strPattern, RegexOptions.IgnoreCase);
    }

    public CTextFragmentPlaceholder(
      CHtmlFragmentTagEx fragmentOpeningSpan,
      List<ITextFragment> listSubfragments,
      ITextFragment fragmentClosingSpan)
    {
      m_fragmentOpeningSpan = fragmentOpeningSpan;
      m_listSubfragments = listSubfragments;
      m_fragmentClosingSpan = fragmentClosingSpan;
      
      string strText = m_fragmentOpeningSpan.Value;
      // Every match is visited and each successful one overwrites m_strBlob, so with several alt
      // attributes the last one wins. With none, the blob stays empty.
      for ( Match m = m_regex.Match( strText); m.Success; m = m.NextMatch())
      {
        Group group = m.Groups[ "groupBlob"];
        if ( ( group != null) && group.Success)
        {
          m_strBlob = group.Value;
        }
      }
      m_placeholder = CPlaceholderHelper.PlaceholderFromBlob( m_strBlob); 
    }
   #endregion

    #region protected methods
    /// <summary>
    /// A fragment counts as a name only if it is plain text which, once trimmed, is longer than two
    /// characters and is wrapped in braces. "{Name}" qualifies; "{}" and "Name" do not.
    /// </summary>
    protected bool IsPlaceholderNameTextFragment( ITextFragment fragment)
    {
      if ( ( fragment != null) && ( fragment is CHtmlFragmentText))
      {
        string strValue = fragment.Value.Trim();
        if ( ( strValue != null) && ( strValue.Length > 2) && ( strValue[ 0] == '{') && ( strValue[ strValue.Length - 1] == '}'))
        {
          return true;
        }
      }
      return false;
    }
    #endregion

    #region properties
    /// <summary>
    /// A name fragment is replaced only when a placeholder was resolved and its display name is not
    /// empty. Otherwise the original text is kept, so the output always contains the opening tag,
    /// every inner fragment and the closing tag.
    /// </summary>
    public string Value
    {
      get
      {
        StringBuilder strb = new StringBuilder();
        strb.Append( m_fragmentOpeningSpan.Value);
        foreach ( ITextFragment fragment in m_listSubfragments)
        {
          string strFragmentValue = null;
          if ( IsPlaceholderNameTextFragment( fragment) && ( m_placeholder != null))
          {
            strFragmentValue = m_placeholder.DisplayName;
          }
          if ( string.IsNullOrEmpty( strFragmentValue))
          {
            strFragmentValue = fragment.Value;
          }
          strb.Append( strFragmentValue);
        }
        strb.Append( m_fragmentClosingSpan.Value);
        return strb.ToString();
      }
    }

    /// <summary>
    /// Gathers inner HTML up to, but not including, the first name fragment. With no name fragment,
    /// it returns all inner HTML.
    /// </summary>
    public string InnerLeadingHtml
    {
      get
      {
        StringBuilder strb = new StringBuilder();
        foreach ( ITextFragment fragment in m_listSubfragments)
        {
          if ( IsPlaceholderNameTextFragment( fragment))
            break;
          strb.Append( fragment.Value);
        }
        return strb.ToString();
      }
    }

    /// <summary>
    /// Gathers inner HTML after the first name fragment only. With no name fragment, it returns an
    /// empty string.
    /// </summary>
    public string InnerClosingHtml
    {
      get
      {
        StringBuilder strb = new StringBuilder();
        bool isFirstValueFielFind = false;
        foreach ( ITextFragment fragment in m_listSubfragments)
        {
          if ( isFirstValueFielFind)
          {
            strb.Append( fragment.Value);
          }
          else if ( IsPlaceholderNameTextFragment( fragment))
          {
            isFirstValueFielFind = true;
          }
        }
        return strb.ToString();
      }
    }

    public string Blob 
    {
      get
      {
        return m_strBlob;
      }
      // The replacement matches only a double-quoted alt attribute. The placeholder resolved in
      // the constructor is not recomputed here, so Placeholder and Name still reflect the old
      // blob.
      set
      {
        m_strBlob = value;
        string strReplace = "alt=\"" + value + "\"";
        string strText = m_fragmentOpeningSpan.Value;
        string strTextTr = Regex.Replace( strText, "alt=\\\"[^\\\"]*[\\\"]", strReplace);
        m_fragmentOpeningSpan.Value = strTextTr;
      }
    }

    public global::Common.IPlaceholderDesc Placeholder
    {
      get
      {
        return m_placeholder;
      }
    }

    public string Name 
    { 
      get
      {
        return m_placeholder.DisplayName;
      }
    }
   #endregion

    #region members
    private CHtmlFragmentTagEx m_fragmentOpeningSpan;
    private List<ITextFragment> m_listSubfragments;
    private ITextFragment m_fragmentClosingSpan;
    #endregion
  }
}
