/*
 * Creates and manages the XtraTabControl of a WinFormBook, with one tab page for each extension
 * and the page's Tag holding that extension's WinFormBookArgs key. Tab switches and close clicks
 * made by the user are passed back to the owner's f-methods. Create, activate and remove calls
 * from the owner set _NoEventFlickFlack while they change the control, so Selected and Deselecting
 * events raised by those changes are ignored instead of calling back into the owner. The image
 * list and tooltip controller are taken from the main form through AppMsgDirektor messages during
 * construction. Dispose unhooks those handlers and drops the references.
 */
using System;
using System.Collections.Generic;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraTab.ViewInfo;
using cyrivo.app.core;
using cyrivo.xo;

namespace cyrivo.winform
{
   /// <summary>
   /// Owned by exactly one WinFormBook, which adds TabControl to its Controls and disposes this
   /// helper when it is itself disposed.
   /// </summary>
   internal sealed class TabControlHelper : IDisposable
   {
      private WinFormBook _Owner;
      private XtraTabControl _TabControl;
      /// <summary>
      /// Stored even before the control exists; it is only pushed into the skin when set to a
      /// positive value.
      /// </summary>
      private int _TabPageHeaderContentMarginsTopBottom = 0;
      /// <summary>
      /// Page whose extension was last activated through the owner; GetActiveWinFormBookArgs reads
      /// its Tag.
      /// </summary>
      private XtraTabPage _SelectedTabPage;
      /// <summary>
      /// Remembers which extension was hooked for each page, so RemoveTabPage can unhook exactly
      /// that instance.
      /// </summary>
      private readonly Dictionary<XtraTabPage, IExtension> _PageExtensions = new Dictionary<XtraTabPage, IExtension>();

      /// <summary>
      /// While true, the Selected and Deselecting handlers return at once.
      /// </summary>
      private bool _NoEventFlickFlack; // Verhindert FlickFlack von Ereignissen
      /// <summary>
      /// Shown by the tooltip controller for this control; WinFormBook can replace it through its
      /// CloseButtonHint property.
      /// </summary>
      private string _CloseButtonHint = "Schließen";
      //-----------------------------------------------------------------
      //
      // ctor, dtor
      //
      //-----------------------------------------------------------------
      internal TabControlHelper(WinFormBook owner)
      {
         _Owner = owner;
         pCreateXtraTabControl();
      }
      private void pCreateXtraTabControl()
      {
         // Order matters: look and feel and images are set first, the tooltip controller and close
         // header button follow, and the event handlers are attached last so setup does not raise
         // owner calls.
         _TabControl = new XtraTabControl();
         _TabControl.LookAndFeel.SkinName = "DevExpress Dark Style";
         _TabControl.BorderStylePage = BorderStyles.NoBorder;
         _TabControl.Dock = DockStyle.Fill;
         _TabControl.TabIndex = 0;

         // Verbinden mit Main Form
         AppMsgGetMainFormImageCollection16x16 msgimage = new AppMsgGetMainFormImageCollection16x16();
         AppMsgDirektor.App.DistributeThisMsg(msgimage);
         // The image list comes from whoever answers the message; page ImageIndex values refer to
         // it.
         _TabControl.Images = msgimage.ImageCollection16x16;


         pCreateXtraTabControlToolTipController();
         _TabControl.CustomHeaderButtons.Add(new CustomHeaderButton(ButtonPredefines.Close));

         pSubscribeXtraTabControlEvents();
      }
      private void pSubscribeXtraTabControlEvents()
      {
         _TabControl.CustomHeaderButtonClick += new CustomHeaderButtonEventHandler(TabControl_CustomHeaderButtonClick);
         _TabControl.Selected += new TabPageEventHandler(TabControl_Selected);
         _TabControl.Deselecting += new TabPageCancelEventHandler(TabControl_Deselecting);
         _TabControl.CloseButtonClick += new EventHandler(TabControl_CloseButtonClick);
      }
      private void pUnSubscribeXtraTabControlEvents()
      {
         _TabControl.CustomHeaderButtonClick -= new CustomHeaderButtonEventHandler(TabControl_CustomHeaderButtonClick);
         _TabControl.Selected -= new TabPageEventHandler(TabControl_Selected);
         _TabControl.Deselecting -= new TabPageCancelEventHandler(TabControl_Deselecting);
         _TabControl.CloseButtonClick -= new EventHandler(TabControl_CloseButtonClick);

      }
      private void pCreateXtraTabControlToolTipController()
      {
         AppMsgGetMainFormToolTipController msg = new AppMsgGetMainFormToolTipController();
         AppMsgDirektor.App.DistributeThisMsg(msg);
         // Without a main-form controller the control keeps its own tooltip handling and no
         // handler is attached.
         if (msg.ToolTipController != null)
         {
            _TabControl.ToolTipController = msg.ToolTipController;
            _TabControl.ToolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(ToolTipController_GetActiveObjectInfo);
         }
      }
      private void pDestroyXtraTabControlToolTipController()
      {
         if (_TabControl.ToolTipController != null)
         {
            // The controller comes from the main form, so the handler has to be removed here or
            // that controller would keep calling into this disposed helper.
            _TabControl.ToolTipController.GetActiveObjectInfo -= new ToolTipControllerGetActiveObjectInfoEventHandler(ToolTipController_GetActiveObjectInfo);
            _TabControl.ToolTipController = null;
         }
      }

      public void Dispose()
      {
         // A second call does nothing because the first one set _TabControl to null.
         if (_TabControl == null)
            return;

         pDestroyXtraTabControlToolTipController();
         pUnSubscribeXtraTabControlEvents();

         _Owner = null;
         _SelectedTabPage = null;
         _TabControl = null;
      }
      //-----------------------------------------------------------------
      //
      // Property
      //
      //-----------------------------------------------------------------
      internal XtraTabControl TabControl
      {
         get { return _TabControl; }
      }
      internal int Count
      {
         get { return TabControl.TabPages.Count; }
      }
      internal WinFormBookArgs this[int index]
      {
         // Page order is the display order, so the index here is the tab position, not an
         // insertion order.
         get { return (WinFormBookArgs)TabControl.TabPages[index].Tag; }
      }
      internal string CloseButtonHint
      {
         get { return _CloseButtonHint; }
         set { _CloseButtonHint = value; }
      }
      internal TabHeaderLocation TabHeaderLocation
      {
         get
         {
            // Without a control the getters return Top, Default, 0 and Near, the same values
            // WinFormBook declares as DefaultValue.
            if (_TabControl == null)
               return TabHeaderLocation.Top;
            return _TabControl.HeaderLocation;
         }
         set
         {
            if (_TabControl == null)
               return;
            _TabControl.HeaderLocation = value;
         }
      }
      internal TabOrientation TabHeaderOrientation
      {
         get
         {
            if (_TabControl == null)
               return TabOrientation.Default;
            return _TabControl.HeaderOrientation;
         }
         set
         {
            if (_TabControl == null)
               return;
            _TabControl.HeaderOrientation = value;
         }
      }
      internal int MaxTabPageHeaderWidth
      {
         get
         {
            if (_TabControl == null)
               return 0;
            return _TabControl.MaxTabPageWidth;
         }
         set
         {
            if (_TabControl == null)
               return;
            _TabControl.MaxTabPageWidth = value;
         }
      }
      internal int TabPageHeaderContentMarginsTopBottom
      {
         get { return _TabPageHeaderContentMarginsTopBottom; }
         set
         {
            _TabPageHeaderContentMarginsTopBottom = value;

            if (_TabControl == null)
               return;

            // Zero or negative values are stored but leave the skin as it is.
            if (value > 0)
            {
               // Changes the tab header element of the skin taken from the default look and feel,
               // not one owned by this control, and sets its left and right content margins;
               // LayoutChanged then makes the control re-measure its headers.
               SkinElement element = TabSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel)[TabSkins.SkinTabHeader];

               element.ContentMargins.Left = value;
               element.ContentMargins.Right = value;
               _TabControl.LayoutChanged();
            }
         }
      }
      internal TabPageImagePosition PageImagePosition
      {
         get
         {
            if (_TabControl == null)
               return TabPageImagePosition.Near;
            return _TabControl.PageImagePosition;
         }
         set
         {
            if (_TabControl == null)
               return;
            _TabControl.PageImagePosition = value;
         }
      }
      internal WinFormBookArgs GetActiveWinFormBookArgs()
      {
         // Null until the first page has been activated.
         if (_SelectedTabPage == null)
            return null;
         return (WinFormBookArgs)_SelectedTabPage.Tag;
      }

      #region Event - Methoden zur Steuerung der einzelnen Extensions.
      //-----------------------------------------------------------------
      //
      // Event - Methoden
      //
      //-----------------------------------------------------------------
      private void TabControl_Deselecting(object sender, TabPageCancelEventArgs e)
      {
         if (_NoEventFlickFlack)
            return;

         bool cancel;
         // A null key skips the already-active shortcut; when the active extension refuses or its
         // save fails, the owner sets cancel and the tab change is stopped.
         _Owner.fDeactivateActiveExtension(null, out cancel);
         e.Cancel = cancel;
      }
      private void TabControl_Selected(object sender, TabPageEventArgs e)
      {
         if (_NoEventFlickFlack)
            return;

         // The owner calls ActivateTabPage here, which sets the flag and finds this page already
         // selected, so it does not select again.
         _Owner.fLoadAndActivateExtension((WinFormBookArgs)e.Page.Tag);
         _SelectedTabPage = e.Page;
      }
      private void TabControl_CloseButtonClick(object sender, EventArgs e)
      {
         // The close event carries no page, so the page is found by hit-testing the current cursor
         // position against the control.
         XtraTabHitInfo info = TabControl.CalcHitInfo(TabControl.PointToClient(Cursor.Position));

         if (info.Page != null)
            _Owner.fRemoveExtension((WinFormBookArgs)info.Page.Tag);
         else
            _Owner.fOnBookCloseButton();
      }
      private void TabControl_CustomHeaderButtonClick(object sender, CustomHeaderButtonEventArgs e)
      {
      }
      #endregion
      //-----------------------------------------------------------------
      //
      // TabControls Methoden
      //
      //-----------------------------------------------------------------
      internal void CreateTabPage(IExtension xo, WinFormBookArgs args, int index)
      {
         // The Tag is the key that every later lookup in this helper compares against.
         XtraTabPage page = new XtraTabPage() { Tag = args, AlwaysScrollActiveControlIntoView = true };
         page.Appearance.HeaderHotTracked.BackColor = System.Drawing.Color.Transparent;
         page.Appearance.Header.Options.UseBackColor = true;
         page.Appearance.HeaderActive.Options.UseBackColor = true;
         page.Appearance.HeaderHotTracked.Options.UseBackColor = true;
         // The active header gets the same font name and size as normal headers, only bold.
         page.Appearance.HeaderActive.Font = new System.Drawing.Font(page.Appearance.Header.Font.Name,
                                                                     page.Appearance.Header.Font.Size,
                                                                     System.Drawing.FontStyle.Bold);
         page.Appearance.HeaderActive.Options.UseFont = true;

         // A caption in the args wins over the extension's own caption; later ExtensionChanged
         // events overwrite it with the event's caption.
         page.Text = args.Caption != null ? args.Caption : xo.Caption;
         page.Tooltip = xo.Hint;
         page.ImageIndex = xo.ImageIndex;
         page.Appearance.Header.BackColor = page.Appearance.HeaderActive.BackColor = xo.TabBackColor;

         xo.ExtensionChanged += new ExtensionChangedEventHandler(pXO_ExtensionChanged);
         _PageExtensions[page] = xo;

         // The extension's Control must be a WinForms Control or this cast throws.
         Control xoControl = (Control)xo.Control;
         xoControl.Dock = DockStyle.Fill;
         page.Controls.Add(xoControl);
         try
         {
            // Any Selected or Deselecting raised by inserting the page is ignored; activating the
            // new page is left to the owner.
            _NoEventFlickFlack = true;
            TabControl.TabPages.Insert(index, page);
         }
         finally
         {
            _NoEventFlickFlack = false;
         }
      }
      /// <summary>
      /// Called by the owner after the extension has been loaded and activated, to show and select
      /// its page.
      /// </summary>
      internal void ActivateTabPage(WinFormBookArgs key)
      {
         _NoEventFlickFlack = true;
         try
         {

            XtraTabPage tabpage = pFindTabPage(key);

            // Hidden pages are made visible before being selected.
            if (!tabpage.PageVisible)
               tabpage.PageVisible = true;

            if (TabControl.SelectedTabPage != tabpage)
               TabControl.SelectedTabPage = tabpage;

            // Records the page that is actually selected after the change.
            _SelectedTabPage = TabControl.SelectedTabPage;
         }
         catch (Exception)
         { }
         finally
         {
            // Any exception, including the WinFormBookException for an unknown key, is swallowed,
            // so the call returns without changing the selection further.
            _NoEventFlickFlack = false;
         }
      }
      internal int RemoveTabPage(WinFormBookArgs key)
      {
         // Returns the index selected before removal, e.g. with three pages and the third
         // selected, 2 is returned even though only indexes 0 and 1 remain.
         int index = TabControl.SelectedTabPageIndex; // merken Index
         try
         {
            _NoEventFlickFlack = true;

            // An unknown key throws here; the finally still resets the flag.
            XtraTabPage tabPageToRemove = pFindTabPage(key);
            pUnSubscribeXOEvents(tabPageToRemove);

            TabControl.TabPages.Remove(tabPageToRemove);
         }
         finally
         {
            _NoEventFlickFlack = false;
         }
         return index;
      }
      private void pUnSubscribeXOEvents(XtraTabPage tabPageToRemove)
      {
         // The extension is taken from the map filled by CreateTabPage. Otherwise it is taken from
         // the first control on the page, which only works if that control is the extension itself.
         IExtension xo;
         if (!_PageExtensions.TryGetValue(tabPageToRemove, out xo))
            xo = tabPageToRemove.Controls[0] as IExtension;
         _PageExtensions.Remove(tabPageToRemove);
         if (xo != null)
            xo.ExtensionChanged -= new ExtensionChangedEventHandler(pXO_ExtensionChanged);
      }
      /// <summary>
      /// Runs without the flag, so the Selected event reaches the owner and activates the page now
      /// chosen.
      /// </summary>
      internal void ActivateNextTabPage(int index)
      {
         // Clamps to the last page, e.g. index 2 with two pages left selects index 1; with no
         // pages left this sets -1.
         TabControl.SelectedTabPageIndex = index > TabControl.TabPages.Count - 1 ? TabControl.TabPages.Count - 1 : index;
      }
      private XtraTabPage pFindTabPage(WinFormBookArgs key)
      {
         // Linear search comparing keys with Equals; throws when no page matches.
         foreach (XtraTabPage el in TabControl.TabPages)
         {
            if (key.Equals((WinFormBookArgs)el.Tag))
               return el;
         }
         throw new WinFormBookException("Falscher Key = " + key);
      }
      private XtraTabPage pFindTabPage(Control xo)
      {
         foreach (XtraTabPage el in TabControl.TabPages)
         {
            // Contains is true when the control is a child at any depth inside the page.
            if (el.Contains(xo) == true)
               return el;
         }
         throw new WinFormBookException("Falsches XO = " + xo);
      }
      private void pXO_ExtensionChanged(object sender, ExtensionChangedEventArgs e)
      {
         // The sender has to be an IExtension whose control is on one of the pages, otherwise this
         // throws.
         Control ctrl = (sender as IExtension).Control as Control;

         XtraTabPage page = pFindTabPage(ctrl);

         page.Text = e.Caption;
         page.Tooltip = e.Hint;
         page.ImageIndex = e.ImageIndex;
         page.Appearance.Header.BackColor = page.Appearance.HeaderActive.BackColor = e.TabBackColor;
      }
      private void ToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
      {
         // Only objects on this tab control are handled; whenever Info is set, its text is
         // replaced by CloseButtonHint.
         if (e.SelectedControl != _TabControl)
            return;
         if (e.Info == null)
            return;

         e.Info.Text = CloseButtonHint;
      }
   }
}
