// Stand-in for DevExpress (not served by any registry): a command of a bar or ribbon; shown as tool strip
// buttons that follow its caption, state and image; a click raises ItemClick.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarItem : Component
    {
        readonly List<ToolStripItem> _Shown = new List<ToolStripItem>();
        string _Caption, _Hint;
        bool _Enabled = true;
        BarItemVisibility _Visibility = BarItemVisibility.Always;
        SuperToolTip _SuperTip;

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions(pUpdateShown);
        }

        public string Name { get; set; }

        public int Id { get; set; }

        internal BarManager pManager { get; set; }

        int _ImageIndex = -1;

        /// <summary> The image of the manager's Images shown when ImageOptions holds none; -1: none. </summary>
        public int ImageIndex { get { return _ImageIndex; } set { _ImageIndex = value; pUpdateShown(); } }

        public BarItemImageOptions ImageOptions { get; }

        public string Caption { get { return _Caption; } set { _Caption = value; pUpdateShown(); } }

        public bool Enabled { get { return _Enabled; } set { _Enabled = value; pUpdateShown(); } }

        public string Hint { get { return _Hint; } set { _Hint = value; pUpdateShown(); } }

        public BarItemVisibility Visibility { get { return _Visibility; } set { _Visibility = value; pUpdateShown(); } }

        public SuperToolTip SuperTip { get { return _SuperTip; } set { _SuperTip = value; pUpdateShown(); } }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, null));
        }

        internal virtual ToolStripItem pCreateToolStripItem()
        {
            var button = new ToolStripButton();
            button.Click += (s, e) => PerformClick();
            _Shown.Add(button);
            pUpdate(button);
            return button;
        }

        void pUpdateShown()
        {
            foreach (ToolStripItem item in _Shown) pUpdate(item);
        }

        void pUpdate(ToolStripItem item)
        {
            item.Text = _Caption;
            item.Enabled = _Enabled;
            // Only Never hides the button in this stub, so OnlyInCustomizing still shows it while
            // the program runs; in DevExpress an item with that visibility is seen only while the
            // bars are being customized.
            item.Available = _Visibility != BarItemVisibility.Never;
            item.ToolTipText = string.IsNullOrEmpty(_Hint) ? _SuperTip?.ToString() : _Hint;
            Size size = ImageOptions.SvgImageSize.IsEmpty ? new Size(16, 16) : ImageOptions.SvgImageSize;
            item.Image = ImageOptions.SvgImage != null ? ImageOptions.SvgImage.Render(size, null) : ImageOptions.Image;
            var images = pManager?.Images as ImageCollection;
            if (item.Image == null && images != null && _ImageIndex >= 0 && _ImageIndex < images.Images.Count) item.Image = images.Images[_ImageIndex];
            item.DisplayStyle = item.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
        }
    }
}
