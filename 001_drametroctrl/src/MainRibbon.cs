/*
 * Ribbon whose pages are tagged with an owner object, so a caller can show or hide its own pages
 * together. Pages and groups get generated names from counters. Bar items added to a group are
 * registered in the ribbon and, where present, in its bar manager.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;


namespace drametro.ctrl {


  public class MainRibbon : RibbonControl {

    //---------------------------------------------------------------------------------------------
    #region DECLARATION

    #region CLASSMETHODEN

    private int _RibbonPageCounter = 0;
    /// <summary>
    /// Holds the owner of each created page. Show and Hide compare owners with Equals, so an owner
    /// type that overrides Equals matches by value.
    /// </summary>
    private readonly Dictionary<RibbonPage, Object> _RibbonPageOwner = new Dictionary<RibbonPage, Object>();

    #endregion PUBLICFIELDS
    #region Ribbon

    private int _RibbonPageGroupCounter = 0;

    #endregion Ribbon
    #region DEFAULT METHODS

    public MainRibbon() {
      pSetDefaultProperties();
    }
    private void pSetDefaultProperties() {
      RibbonStyle = RibbonControlStyle.Office2013;
      ShowApplicationButton = DefaultBoolean.True;
      OptionsTouch.ShowTouchUISelectorInQAT = true;
      Toolbar.ShowCustomizeItem = false;
      ShowPageHeadersMode = ShowPageHeadersMode.ShowOnMultiplePages;
      DrawGroupCaptions = DefaultBoolean.False;
    }
    /// <summary>
    /// The finally runs base disposal even if clearing the map throws.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        _RibbonPageOwner.Clear();
      }
      finally {
        base.Dispose(disposing); 
      }
    }

    #endregion DEFAULT METHODEN
    #region Ribbon

    /// <summary>
    /// Pages start hidden until ShowMyRibbonPages gets their owner. The counter only grows, so
    /// names such as RibbonPage1 and RibbonPage2 stay unique in this ribbon, and each page is a new
    /// dictionary key.
    /// </summary>
    public RibbonPage AddRibbonPage(String captionRibbonPage, Object owner) {
      _RibbonPageCounter++;

      RibbonPage ribbonPage = new RibbonPage {
        Name = "RibbonPage" + _RibbonPageCounter,
        Text = captionRibbonPage,
        Visible = false
      };
      Pages.Add(ribbonPage);

      _RibbonPageOwner.Add(ribbonPage, owner);
      return ribbonPage;
    }
    /// <summary>
    /// Only pages of this owner change; all other pages keep their visibility.
    /// </summary>
    public void ShowMyRibbonPages(Object owner) {
      if (null == owner)
        return;

      foreach (KeyValuePair<RibbonPage, Object> keyValue in _RibbonPageOwner) {
        if (keyValue.Value.Equals(owner))
          keyValue.Key.Visible = true;
      }

    }
    public void HideMyRibbonPages(Object owner) {
      if (null == owner)
        return;

      foreach (KeyValuePair<RibbonPage, Object> keyValue in _RibbonPageOwner) {
        if (keyValue.Value.Equals(owner))
          keyValue.Key.Visible = false;
      }
    }

    public RibbonPageGroup AddRibbonPageGroup(RibbonPage ribbonPage, String captionRibbonPageGroup) {
      _RibbonPageGroupCounter++; 
      RibbonPageGroup ribbonpagegroup = new RibbonPageGroup {
        Name = "RibbonPageGroup" + _RibbonPageGroupCounter,
        Text = captionRibbonPageGroup,
        Visible = true
      };
      ribbonPage.Groups.Add(ribbonpagegroup);
      return ribbonpagegroup;
    }

    /// <summary>
    /// The item takes the current MaxItemId before it is linked. A container item also adds the
    /// items behind its existing links to the ribbon, but nothing to Manager. Any other item goes
    /// to Manager, and an edit item's repository item also joins Manager.RepositoryItems.
    /// </summary>
    public void AddBarItemToRibbonPageGroup(RibbonPageGroup ribbonPageGroup, BarItem barItem) {
      barItem.Id = MaxItemId;
      ribbonPageGroup.ItemLinks.Add(barItem);
      Items.Add(barItem);
      if (barItem is BarCustomContainerItem) {
        foreach (BarItemLink itemLink in ((BarCustomContainerItem)barItem).ItemLinks) {
          Items.Add(itemLink.Item);
        }
      }
      else {
        if (null != Manager) {
          Manager.Items.Add(barItem);
          if (barItem is BarEditItem) {
            if (((BarEditItem)barItem).Edit != null) {
              Manager.RepositoryItems.Add(((BarEditItem)barItem).Edit);
            }
          }
        }
      }
    }
    
    #endregion
    #endregion
  }
}
