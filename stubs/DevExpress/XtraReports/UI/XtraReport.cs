// Stand-in for DevExpress (not served by any registry): a printed report.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        public string Name { get; set; }

        public BandCollection Bands { get; } = new BandCollection();

        public ExportOptions ExportOptions { get; } = new ExportOptions();

        /// <summary> Pages printed across (1169 x 827) rather than upright (827 x 1169). </summary>
        public bool Landscape { get; set; }

        public PrintingSystem PrintingSystem { get; } = new PrintingSystem();

        /// <summary> The pages of the document last created. </summary>
        public List<Page> Pages => PrintingSystem.Pages;

        public event PrintEventHandler BeforePrint;

        /// <summary>
        /// Prints the report into one image: BeforePrint first, then the bands one below the other, each as
        /// high as its tallest control, the controls side by side from the left.
        /// </summary>
        public void ExportToImage(Stream stream, ImageFormat format)
        {
            BeforePrint?.Invoke(this, new PrintEventArgs());
            int width = System.Math.Max(1, Bands.Select(b => b.Controls.Sum(c => c.Width)).DefaultIfEmpty(0).Max());
            int height = System.Math.Max(1, Bands.Sum(b => b.Controls.Select(c => c.Height).DefaultIfEmpty(0).Max()));
            using (Bitmap image = new Bitmap(width, height))
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.Clear(Color.White);
                int top = 0;
                foreach (Band band in Bands)
                {
                    int left = 0;
                    foreach (XRControl control in band.Controls)
                    {
                        control.Draw(graphics, new Rectangle(left, top, control.Width, control.Height));
                        left += control.Width;
                    }
                    top += band.Controls.Select(c => c.Height).DefaultIfEmpty(0).Max();
                }
                image.Save(stream, format ?? ExportOptions.Image.Format);
            }
        }
    }
}
