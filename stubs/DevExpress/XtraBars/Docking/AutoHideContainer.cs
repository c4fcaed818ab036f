// Stand-in for DevExpress (not served by any registry): the strip at a side of the form that holds the panels
// hidden there; it shows their captions, and a click slides the first panel out or back in.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class AutoHideContainer : Panel
    {
        const int Strip = 22;
        bool _SlidOut;

        public AutoHideContainer()
        {
            Width = Height = Strip;
        }

        internal DockManager pManager { get; set; }

        /// <summary> The dock panels it holds. </summary>
        public int Count
        {
            get { return Controls.OfType<DockPanel>().Count(); }
        }

        public DockPanel this[int index]
        {
            get { return Controls.OfType<DockPanel>().ElementAt(index); }
        }

        bool pVertical
        {
            get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
        }

        /// <summary> Slid out, the first panel shows beside the strip; slid in, only the strip shows. </summary>
        internal void pSlide(bool slideOut)
        {
            _SlidOut = slideOut && Count > 0;
            int size = Strip;
            foreach (DockPanel panel in Controls.OfType<DockPanel>())
                panel.Visible = false;
            if (_SlidOut)
            {
                DockPanel first = this[0];
                first.Bounds = pVertical ? new Rectangle(Dock == DockStyle.Left ? Strip : 0, 0, first.OriginalSize.Width > 0 ? first.OriginalSize.Width : 200, Height)
                    : new Rectangle(0, Dock == DockStyle.Top ? Strip : 0, Width, first.OriginalSize.Height > 0 ? first.OriginalSize.Height : 150);
                first.Visible = true;
                size += pVertical ? first.Width : first.Height;
            }
            if (pVertical) Width = size; else Height = size;
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is DockPanel) e.Control.Visible = _SlidOut && Count == 1;
            Invalidate();
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            pSlide(!_SlidOut);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int pos = 4;
            foreach (DockPanel panel in Controls.OfType<DockPanel>())
            {
                string text = panel.Text ?? "";
                SizeF size = e.Graphics.MeasureString(text, Font);
                if (pVertical)
                {
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(Dock == DockStyle.Left ? 3 : Width - Strip + 3, pos);
                    e.Graphics.RotateTransform(90);
                    e.Graphics.TranslateTransform(0, -Strip + 6);
                    e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, 0, 0);
                    e.Graphics.Restore(state);
                }
                else
                    e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, pos, Dock == DockStyle.Top ? 3 : Height - Strip + 3);
                pos += (int)size.Width + 12;
            }
        }
    }
}
