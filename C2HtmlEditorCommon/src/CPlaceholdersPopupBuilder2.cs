/*
 * Turns a tree of placeholder prototypes into ribbon buttons for a menu. Each container becomes a
 * drop-down button, filled recursively. Each placeholder becomes a button whose Tag carries a
 * CCmdInsertPlaceholder and whose Click is the caller's handler. At the top level containers come
 * before placeholders, but inside a container its placeholders come before its sub-containers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FluentUI;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using Common;
using ER.Shared.Html;
using C2Common;
using Telerik.WinControls.UI;
using C2HtmlEditor.Settings;
using ER.Shared.Placeholders.Utils;

namespace C2HtmlEditor.Common
{
  public class CPlaceholdersPopupBuilder2
  {
    #region methods
    /// <summary>
    /// A null prototypes yields an empty collection rather than null, so callers can always iterate
    /// the result.
    /// </summary>
    public static RibbonItemCollection Create( IPlaceholdersPrototypes prototypes, EventHandler eventOnClick)
    {
      RibbonItemCollection listUiElements = new RibbonItemCollection();
      if ( prototypes == null)
      {
        return listUiElements;
      }
      foreach ( IPlaceholdersPrototypes container in prototypes.SubContainers)
      {
        RibbonButton uiMenu = new RibbonButton( container.Name);
        uiMenu.Style = RibbonButtonStyle.DropDown;
        FillSubItems( uiMenu, container, eventOnClick);
        listUiElements.Add( uiMenu);
      }
      // Each leaf gets its own CCmdInsertPlaceholder in Tag, and all leaves share eventOnClick.
      // The handler can tell which button was clicked from the Tag.
      foreach ( global::Common.IPlaceholderDesc placeholder in prototypes)
      {
        RibbonButton uiMenu = new RibbonButton( placeholder.DisplayName);
        uiMenu.Tag = new CCmdInsertPlaceholder(placeholder);
        // An icon is set only when the placeholder also implements IPlaceholderDescPresentation
        // and supplies a non-null image. Otherwise the button has text only.
        IPlaceholderDescPresentation placeholderPresentation = placeholder as IPlaceholderDescPresentation;
        if ( placeholderPresentation != null)
        {
          Image image = placeholderPresentation.ContextMenuImage;
          if ( image != null)
          {
            uiMenu.SmallImage = image; 
          }
        }
        uiMenu.Click += eventOnClick;
        listUiElements.Add( uiMenu);
      }
      return listUiElements;
    }

    /// <summary>
    /// Recurses once for each nesting level of sub-containers. For example, container A holding
    /// placeholder p and sub-container B gives A's drop-down p then B, with B's own items inside B.
    /// </summary>
    private static void FillSubItems( RibbonButton parentButton, IPlaceholdersPrototypes container, EventHandler eventOnClick)
    {
      foreach ( global::Common.IPlaceholderDesc placeholder in container)
      {
        RibbonButton uiMenu = new RibbonButton( placeholder.DisplayName);
        uiMenu.Tag = new CCmdInsertPlaceholder(placeholder);
        IPlaceholderDescPresentation placeholderPresentation = placeholder as IPlaceholderDescPresentation;
        if ( placeholderPresentation != null)
        {
          Image image = placeholderPresentation.ContextMenuImage;
          if ( image != null)
          {
            uiMenu.SmallImage = image; 
          }
        }
        uiMenu.Click += eventOnClick;
        parentButton.DropDownItems.Add( uiMenu); 
      }
      IEnumerable<IPlaceholdersPrototypes> subContainers = container.SubContainers;
      foreach ( IPlaceholdersPrototypes subContainet in subContainers)
      {
        RibbonButton uiSubMenu = new RibbonButton( subContainet.Name);
        uiSubMenu.Style = RibbonButtonStyle.DropDown;
        // The sub-menu button is added to its parent before it is filled, so it keeps its place
        // after the parent's placeholders.
        parentButton.DropDownItems.Add( uiSubMenu); 
        FillSubItems( uiSubMenu, subContainet, eventOnClick);
      }
    }
    #endregion
  }
}
