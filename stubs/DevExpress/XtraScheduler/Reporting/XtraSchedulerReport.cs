// Stand-in for DevExpress (not served by any registry): a printed scheduler report. CreateDocument prints a page per
// section of its first view and group of VisibleResourceCount resources: a caption with the section's days, then its
// scheduler controls side by side (widths in proportion), in the colours of PrintColorSchema.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using DevExpress.Utils.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraScheduler.Reporting
{
    public class XtraSchedulerReport : XtraReport
    {
        public SchedulerPrintAdapter SchedulerAdapter { get; set; }

        public ReportViewCollection Views { get; } = new ReportViewCollection();

        public PrintColorSchema PrintColorSchema { get; set; }

        public void CreateDocument()
        {
            foreach (Page old in Pages) old.Image.Dispose();
            Pages.Clear();
            ReportViewBase view = Views.FirstOrDefault();
            if (SchedulerAdapter != null && view != null && !SchedulerAdapter.TimeInterval.Equals(TimeInterval.Empty))
            {
                var resources = SchedulerAdapter.pGetResources();
                int count = view.VisibleResourceCount > 0 ? view.VisibleResourceCount : Math.Max(1, resources.Count);
                var groups = new List<ResourceBaseCollection>();
                for (int i = 0; i == 0 || i < resources.Count; i += count)
                    groups.Add(new ResourceBaseCollection(resources.Skip(i).Take(count)));
                foreach (TimeInterval section in view.pSections(SchedulerAdapter.TimeInterval))
                    foreach (ResourceBaseCollection group in groups)
                        Pages.Add(pPrintPage(section, group));
            }
            PrintingSystem.pRaiseDocumentChanged();
        }

        Page pPrintPage(TimeInterval section, ResourceBaseCollection resources)
        {
            var page = new Page(Landscape ? new Size(1169, 827) : new Size(827, 1169));
            // Only scheduler time-cell controls are printed, and other band controls such as
            // labels print nothing in this stub, unlike DevExpress, where an XtraReport prints
            // every control of its bands.
            var controls = Bands.SelectMany(b => b.Controls).OfType<TimeCellsControlBase>().ToList();
            using (Graphics graphics = Graphics.FromImage(page.Image))
            using (var font = new Font("Arial", 10f, FontStyle.Bold))
            {
                graphics.Clear(Color.White);
                var cache = new GraphicsCache(graphics) { pTexts = page.Texts };
                var area = new Rectangle(40, 40, page.Image.Width - 80, page.Image.Height - 80);
                cache.DrawString($"{section.Start:d} - {section.End.AddTicks(-1):d}", font, Brushes.Black, new Rectangle(area.X, area.Y, area.Width, 20), new StringFormat());
                float total = Math.Max(1, controls.Sum(c => c.Width)), left = area.X;
                foreach (TimeCellsControlBase control in controls)
                {
                    float width = area.Width * control.Width / total;
                    control.pPrint(cache, new Rectangle((int)left, area.Y + 24, (int)width - 4, area.Height - 24), section, resources, SchedulerAdapter);
                    left += width;
                }
            }
            pApplyColorSchema(page.Image, PrintColorSchema);
            return page;
        }

        /// <summary>Grey scale: each pixel its brightness; black and white: dark below the middle, else white.</summary>
        static void pApplyColorSchema(Bitmap image, PrintColorSchema schema)
        {
            // The stub recolours the finished page bitmap pixel by pixel, whereas DevExpress
            // applies the colour schema to the printed elements themselves.
            if (schema != PrintColorSchema.GrayScale && schema != PrintColorSchema.BlackAndWhite) return;
            var rect = new Rectangle(Point.Empty, image.Size);
            BitmapData data = image.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            var bytes = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            for (int i = 0; i < bytes.Length; i += 4)
            {
                int gray = (bytes[i] * 114 + bytes[i + 1] * 587 + bytes[i + 2] * 299) / 1000;
                if (schema == PrintColorSchema.BlackAndWhite) gray = gray < 128 ? 0 : 255;
                bytes[i] = bytes[i + 1] = bytes[i + 2] = (byte)gray;
            }
            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            image.UnlockBits(data);
        }
    }
}
