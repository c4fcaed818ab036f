// Stand-in for DevExpress (not served by any registry): an item of a popup menu; shown as a tool strip menu item.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }

        public DXMenuItem(string caption) : this(caption, null) { }

        public DXMenuItem(string caption, EventHandler click)
        {
            Caption = caption;
            if (click != null) Click += click;
        }

        public string Caption { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        public SvgImage SvgImage { get { return ImageOptions.SvgImage; } set { ImageOptions.SvgImage = value; } }

        public event EventHandler Click;

        /// <summary>Raises Click as a click on the shown item does.</summary>
        public void GenerateClickEvent() => Click?.Invoke(this, EventArgs.Empty);

        internal virtual ToolStripItem pCreateItem()
        {
            var item = new ToolStripMenuItem(Caption) { Enabled = Enabled };
            item.Image = ImageOptions.SvgImage != null ? ImageOptions.SvgImage.Render(new Size(16, 16), null) : ImageOptions.Image;
            item.Click += (s, e) => GenerateClickEvent();
            return item;
        }
    }

    public class DXMenuItemImageOptions
    {
        public SvgImage SvgImage { get; set; }
        public Image Image { get; set; }
    }
}
