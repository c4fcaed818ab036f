// Stand-in for DevExpress (not served by any registry): an item of the backstage view: a button in its item list,
// the glyph above or beside the caption, the super tip as its tool tip.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraBars.Ribbon
{
    public abstract class BackstageViewItem
    {
        internal readonly Button pButton = new Button { Dock = DockStyle.Top, Height = 40, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft };
        Image _Glyph;
        ItemLocation _GlyphLocation;

        protected BackstageViewItem()
        {
            pButton.FlatAppearance.BorderSize = 0;
            pButton.Click += (s, e) => OnClick();
        }

        internal BackstageViewControl pOwner { get; set; }

        public string Name { get { return pButton.Name; } set { pButton.Name = value; } }

        public string Caption { get { return pButton.Text; } set { pButton.Text = value; } }

        public Image Glyph
        {
            get { return _Glyph; }
            set
            {
                _Glyph = value;
                pButton.Image = value;
                if (value != null) pButton.Height = value.Height + 32;
            }
        }

        public ItemLocation GlyphLocation
        {
            get { return _GlyphLocation; }
            set
            {
                _GlyphLocation = value;
                pButton.TextImageRelation = value == ItemLocation.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                if (value == ItemLocation.Top) pButton.TextAlign = ContentAlignment.BottomCenter;
            }
        }

        public ItemHorizontalAlignment GlyphHorizontalAlignment { get; set; }

        public ItemVerticalAlignment GlyphVerticalAlignment { get; set; }

        public SuperToolTip SuperTip { get; set; }

        protected abstract void OnClick();
    }

    public delegate void BackstageViewItemEventHandler(object sender, BackstageViewItemEventArgs e);

    public class BackstageViewItemEventArgs : System.EventArgs
    {
        public BackstageViewItemEventArgs(BackstageViewItem item)
        {
            Item = item;
        }

        public BackstageViewItem Item { get; }
    }
}
