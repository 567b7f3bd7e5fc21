/*
 * Splits HTML into a flat list of fragments. Placeholder spans and their contents are collapsed
 * into single placeholder fragments, and every other fragment is kept as a common fragment with
 * its text.
 */
using System;
using System.Collections.Generic;
using ER.Shared.Html;
using ER.Shared.HtmlDom;
using C2Common;
using ER.Shared.Placeholders.Utils;

namespace C2HtmlEditor.Common.HTML.Parser
{
  public class CHtmlParser
  {
    public CHtmlParser()
    {
    }

    /// <summary>
    /// Walks the loaded document in order. A span tag that CHtmlHelpers.IsPlaceholderTag accepts
    /// and that has a closing peer becomes one CTextFragmentPlaceholder holding the fragments
    /// between the two tags. The index then jumps to the closing span, so the loop's increment
    /// resumes after it. For example, opening at 3 and closing at 7 passes 4 and 6 to Subfragments
    /// and continues at 8. A placeholder span without a closing peer falls through and is kept as a
    /// common fragment.
    /// </summary>
    public IEnumerable<ITextFragment> Proceed( string html)
    {
      CHtmlDocument document = new CHtmlDocument();
      document.Load( html);
      List<ITextFragment> fragments = new List<ITextFragment>();
      for( int i = 0; i < document.Count; i++)
      {
        ITextFragment fragment = document[ i];
        if ( fragment is CHtmlFragmentText)
        {
          fragments.Add( new CTextFragmentCommon( fragment.Value));
          continue;
        }
        CHtmlFragmentTagEx fragmentTag = fragment as CHtmlFragmentTagEx;
        if ( ( fragmentTag != null) &&
             ( string.Compare( "span", fragmentTag.TagName.Trim(), true) == 0) &&
             ( CHtmlHelpers.IsPlaceholderTag( fragmentTag.Value)))
        {
          CHtmlFragmentTagEx closingSpanFragment = fragmentTag.ClosingPeerTag; 
          if ( closingSpanFragment != null)
          {
            int indexOpeningSpan = document.IndexOf( fragmentTag);
            int indexClosingSpan = document.IndexOf( closingSpanFragment);
            List<ITextFragment> subfragments = document.Subfragments( indexOpeningSpan + 1, indexClosingSpan - 1);
            fragments.Add( new CTextFragmentPlaceholder( fragmentTag, subfragments, closingSpanFragment));
            i = indexClosingSpan;
            continue;
          }
        }
        fragments.Add( new CTextFragmentCommon( fragment.Value));
      }
      return fragments;
    }
  }
}
