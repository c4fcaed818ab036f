// Stand-in for DevExpress (not served by any registry): a tab control of XtraTabPages. It keeps its own selected
// page: changing it raises Deselecting (which may cancel), SelectedPageChanging (which may cancel) and then Selected,
// whether code or a click changes it; inserting and removing pages raise nothing (a removed selected page leaves no
// page selected). A mouse click on the right end of a page header (close buttons in all headers) or beside the
// headers (a Close header button) raises CloseButtonClick.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab.Buttons;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        const int CloseButtonWidth = 14;
        XtraTabPage _Selected;
        bool _Quiet;
        object _Images;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            ShowToolTips = true;
        }

        public new XtraTabPageCollection TabPages { get; }

        internal TabPageCollection pBasePages
        {
            get { return base.TabPages; }
        }

        /// <summary>
        /// From here to PageImagePosition, this stub only stores the settings and nothing reads
        /// them. DevExpress uses them to draw the headers, pages and tooltips.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public BorderStyles BorderStylePage { get; set; }

        /// <summary> The border around the pages (kept; a tab control draws its own). </summary>
        public BorderStyles BorderStyle { get; set; }

        public ToolTipController ToolTipController { get; set; }

        public CustomHeaderButtonCollection CustomHeaderButtons { get; } = new CustomHeaderButtonCollection();

        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }

        public TabOrientation HeaderOrientation { get; set; }

        public int MaxTabPageWidth { get; set; }

        public TabPageImagePosition PageImagePosition { get; set; }

        /// <summary> An ImageCollection; the pages' ImageIndex points into it. </summary>
        public object Images
        {
            get { return _Images; }
            set
            {
                _Images = value;
                // Only an ImageCollection gives header images here. Any other value, such as a
                // WinForms ImageList, which DevExpress also accepts, leaves the control with no
                // images.
                var collection = value as ImageCollection;
                ImageList list = null;
                if (collection != null)
                {
                    list = new ImageList { ImageSize = collection.ImageSize, ColorDepth = ColorDepth.Depth32Bit };
                    for (int i = 0; i < collection.Images.Count; i++) list.Images.Add(collection.Images[i]);
                }
                ImageList = list;
            }
        }

        public TabHeaderLocation HeaderLocation
        {
            get { return (TabHeaderLocation)Alignment; }
            set { Alignment = (TabAlignment)value; }
        }

        public new event TabPageEventHandler Selected;

        public new event TabPageCancelEventHandler Deselecting;

        public event EventHandler CloseButtonClick;

        /// <summary> Raised before another page becomes the selected one (after Deselecting); Cancel keeps the page. </summary>
        public event TabPageChangingEventHandler SelectedPageChanging;

        public event CustomHeaderButtonEventHandler CustomHeaderButtonClick;

        public XtraTabPage SelectedTabPage
        {
            get { return _Selected; }
            set { pSelect(value); }
        }

        public int SelectedTabPageIndex
        {
            get { return _Selected == null ? -1 : TabPages.IndexOf(_Selected); }
            set { pSelect(value >= 0 && value < TabPages.Count ? TabPages[value] : null); }
        }

        void pSelect(XtraTabPage page)
        {
            if (page == _Selected) return;
            if (_Selected != null)
            {
                var e = new TabPageCancelEventArgs(_Selected, false);
                Deselecting?.Invoke(this, e);
                if (e.Cancel) return;
            }
            if (!pChanging(page)) return;
            _Selected = page;
            if (page == null) return;
            pQuiet(() => base.SelectedTab = page);
            Selected?.Invoke(this, new TabPageEventArgs(page));
        }

        void pQuiet(Action action)
        {
            bool quiet = _Quiet;
            _Quiet = true;
            try { action(); }
            finally { _Quiet = quiet; }
        }

        internal void pInsert(int index, XtraTabPage page)
        {
            pQuiet(() =>
            {
                base.TabPages.Insert(index, page);
                if (_Selected == null && base.TabPages.Count == 1) _Selected = page;
                if (_Selected != null && base.SelectedTab != _Selected) base.SelectedTab = _Selected;
            });
        }

        internal void pRemove(XtraTabPage page)
        {
            pQuiet(() =>
            {
                base.TabPages.Remove(page);
                if (_Selected == page) _Selected = null;
                else if (_Selected != null && base.SelectedTab != _Selected) base.SelectedTab = _Selected;
            });
        }

        /// <summary> A click on a header: Deselecting may keep the selected page. </summary>
        protected override void OnDeselecting(TabControlCancelEventArgs e)
        {
            base.OnDeselecting(e);
            if (_Quiet || _Selected == null) return;
            var args = new TabPageCancelEventArgs(_Selected, false);
            Deselecting?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        bool pChanging(XtraTabPage page)
        {
            var e = new TabPageChangingEventArgs(_Selected, page);
            SelectedPageChanging?.Invoke(this, e);
            return !e.Cancel;
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (_Quiet || e.Cancel || e.TabPage == _Selected) return;
            e.Cancel = !pChanging(e.TabPage as XtraTabPage);
        }

        protected override void OnSelected(TabControlEventArgs e)
        {
            base.OnSelected(e);
            if (_Quiet || e.TabPage == _Selected) return;
            _Selected = e.TabPage as XtraTabPage;
            if (_Selected != null) Selected?.Invoke(this, new TabPageEventArgs(_Selected));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left) return;
            XtraTabHitInfo info = CalcHitInfo(e.Location);
            if (info.Page != null)
            {
                Rectangle header = GetTabRect(TabPages.IndexOf(info.Page));
                // This stub raises the event with EventArgs.Empty, so a handler can't tell which
                // page to close. DevExpress passes a ClosePageButtonEventArgs that names the page.
                if (ClosePageButtonShowMode == ClosePageButtonShowMode.InAllTabPageHeaders && e.X >= header.Right - CloseButtonWidth)
                    CloseButtonClick?.Invoke(this, EventArgs.Empty);
            }
            else if (TabPages.Count > 0 && e.Y < GetTabRect(0).Bottom)
            {
                // A left click beside the headers raises CustomHeaderButtonClick once for every
                // custom button, wherever it lands. DevExpress raises it only for the button that
                // was clicked.
                foreach (CustomHeaderButton button in CustomHeaderButtons)
                {
                    CustomHeaderButtonClick?.Invoke(this, new CustomHeaderButtonEventArgs(button, SelectedTabPage));
                    if (button.Kind == ButtonPredefines.Close) CloseButtonClick?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary> The page whose header holds the point (client coordinates); none beside the headers. </summary>
        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            var info = new XtraTabHitInfo();
            for (int i = 0; i < TabPages.Count; i++)
                if (GetTabRect(i).Contains(point)) info.Page = TabPages[i];
            return info;
        }

        public void LayoutChanged()
        {
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// Both bodies are empty here, so nothing waits for EndInit. DevExpress holds back layout
        /// updates between the two calls.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    public class TabPageChangingEventArgs : CancelEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public class TabPageEventArgs : EventArgs
    {
        public TabPageEventArgs(XtraTabPage page)
        {
            Page = page;
        }

        public XtraTabPage Page { get; }
    }
}
