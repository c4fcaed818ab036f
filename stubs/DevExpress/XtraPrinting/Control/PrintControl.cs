// Stand-in for DevExpress (not served by any registry): the print preview of a printing system's document: its pages
// side by side in the columns of the page view, small pages at the left while thumbnails are visible, and "Drucken",
// which prints the document's texts through the printing system.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
    public class PrintControl : System.Windows.Forms.Control
    {
        readonly FlowLayoutPanel _Pages = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.DimGray };
        readonly FlowLayoutPanel _Thumbnails = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 120, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Visible = false };
        PrintingSystem _PrintingSystem;
        int _Columns = 1;

        public PrintControl()
        {
            var bar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            bar.Items.Add("Drucken", null, (s, e) => PrintingSystem?.Print(string.Join("\f", PrintingSystem.Pages.Select(p => string.Join(Environment.NewLine, p.Texts))), ".txt"));
            Controls.Add(_Pages);
            Controls.Add(_Thumbnails);
            Controls.Add(bar);
        }

        public PrintingSystem PrintingSystem
        {
            get { return _PrintingSystem; }
            set
            {
                if (_PrintingSystem != null) _PrintingSystem.DocumentChanged -= pDocumentChanged;
                _PrintingSystem = value;
                if (_PrintingSystem != null) _PrintingSystem.DocumentChanged += pDocumentChanged;
                pShowPages();
            }
        }

        public bool ThumbnailsVisible { get; private set; }

        public void SetThumbnailsVisibility(bool visible)
        {
            ThumbnailsVisible = _Thumbnails.Visible = visible;
        }

        /// <summary>The pages in that many columns (rows follow from the page count).</summary>
        public void SetPageView(int columns, int rows)
        {
            _Columns = Math.Max(1, columns);
            pShowPages();
        }

        public void SetPageView(PageViewModes mode, int count)
        {
            // In this stub every mode other than Columns, Rows included, shows the pages in one
            // column and ignores count, unlike DevExpress, where the mode chooses how the pages
            // are arranged.
            SetPageView(mode == PageViewModes.Columns ? count : 1, 1);
        }

        void pDocumentChanged(object sender, EventArgs e)
        {
            pShowPages();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            pShowPages();
        }

        void pShowPages()
        {
            foreach (var panel in new[] { _Pages, _Thumbnails })
            {
                var shown = panel.Controls.Cast<System.Windows.Forms.Control>().ToList();
                panel.Controls.Clear();
                shown.ForEach(c => c.Dispose());
            }
            if (_PrintingSystem == null) return;
            int width = Math.Max(50, (_Pages.ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / _Columns - 12);
            foreach (Page page in _PrintingSystem.Pages)
            {
                _Pages.Controls.Add(new PictureBox { Image = page.Image, SizeMode = PictureBoxSizeMode.Zoom, Margin = new Padding(5),
                                                     Size = new Size(width, width * page.Image.Height / page.Image.Width) });
                var thumbnail = new PictureBox { Image = page.Image, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(90, 90 * page.Image.Height / page.Image.Width) };
                var target = _Pages.Controls[_Pages.Controls.Count - 1];
                thumbnail.Click += (s, e) => _Pages.ScrollControlIntoView(target);
                _Thumbnails.Controls.Add(thumbnail);
            }
        }
    }
}
