// Stand-in for DevExpress (not served by any registry): a ribbon item showing a gallery: a click lists the gallery's
// items (caption and image) in a drop-down; picking one raises the gallery's ItemClick.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGalleryBarItem()
        {
            ItemClick += (s, e) => pShowItems();
        }

        public InRibbonGallery Gallery { get; } = new InRibbonGallery();

        void pShowItems()
        {
            var strip = new ContextMenuStrip();
            foreach (GalleryItemGroup group in Gallery.Groups)
            {
                if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                foreach (GalleryItem item in group.Items)
                {
                    GalleryItem clicked = item;
                    strip.Items.Add(new ToolStripMenuItem(Gallery.ShowItemText ? item.Caption : "", item.Image, (s, e) => Gallery.PerformItemClick(clicked)));
                }
            }
            strip.Closed += (s, e) => strip.BeginInvoke((System.Action)strip.Dispose);
            strip.Show(Control.MousePosition);
        }
    }
}
