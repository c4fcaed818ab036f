// Stand-in for DevExpress (not served by any registry): a bar item that opens a menu of its links' items; Popup is
// raised as the menu opens, then the menu shows the items (check items with their state), a click clicks the item.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarSubItem : BarCustomContainerItem
    {
        public event EventHandler Popup;

        public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }

        public RibbonItemStyles RibbonStyle { get; set; }

        internal override ToolStripItem pCreateToolStripItem()
        {
            var button = new ToolStripDropDownButton { Text = Caption, Image = Glyph, ToolTipText = Hint, TextImageRelation = TextImageRelation.ImageAboveText };
            button.DropDownItems.Add(new ToolStripSeparator());
            button.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                button.DropDownItems.Clear();
                foreach (BarItemLink link in ItemLinks)
                {
                    var item = new ToolStripMenuItem(link.Item.Caption) { Checked = (link.Item as BarCheckItem)?.Checked ?? false };
                    item.Click += (o, a) => link.Item.PerformClick();
                    button.DropDownItems.Add(item);
                }
            };
            return button;
        }
    }
}
