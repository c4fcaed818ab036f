// Stand-in for DevExpress (not served by any registry): prints or exports a component (a control) as it shows: the
// document is one page with the control's picture; the preview shows it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
    public class PrintableComponentLink : IDisposable
    {
        Bitmap _Page;

        public PrintableComponentLink(PrintingSystem printingSystem)
        {
            PrintingSystem = printingSystem;
        }

        public PrintingSystem PrintingSystem { get; }

        public object Component { get; set; }

        /// <summary>Takes the picture of the component.</summary>
        public void CreateDocument()
        {
            // This stub takes the picture with DrawToBitmap, so Component must be a WinForms
            // Control and anything else throws InvalidCastException, unlike DevExpress, whose link
            // builds the document through the component's IPrintable implementation.
            var control = (System.Windows.Forms.Control)Component;
            _Page?.Dispose();
            _Page = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
            control.DrawToBitmap(_Page, new Rectangle(Point.Empty, _Page.Size));
        }

        /// <summary>Writes the document as a PDF of one A4 landscape page, the picture fitted into it.</summary>
        public void ExportToPdf(string path)
        {
            if (_Page == null) CreateDocument();
            byte[] jpeg;
            using (var stream = new MemoryStream()) { _Page.Save(stream, ImageFormat.Jpeg); jpeg = stream.ToArray(); }
            double scale = Math.Min(802.0 / _Page.Width, 555.0 / _Page.Height);
            string draw = FormattableString.Invariant($"q {_Page.Width * scale:0.##} 0 0 {_Page.Height * scale:0.##} 20 {575 - _Page.Height * scale:0.##} cm /Im0 Do Q");
            using (var file = File.Create(path))
            {
                var offsets = new long[6];
                Action<string> write = text => { byte[] b = Encoding.ASCII.GetBytes(text); file.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                string[] objects = {
                    "<< /Type /Catalog /Pages 2 0 R >>",
                    "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 842 595] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>" };
                for (int i = 0; i < 3; i++) { offsets[i + 1] = file.Position; write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n"); }
                offsets[4] = file.Position;
                write($"4 0 obj\n<< /Type /XObject /Subtype /Image /Width {_Page.Width} /Height {_Page.Height} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {jpeg.Length} >>\nstream\n");
                file.Write(jpeg, 0, jpeg.Length);
                write("\nendstream\nendobj\n");
                offsets[5] = file.Position;
                write($"5 0 obj\n<< /Length {draw.Length} >>\nstream\n{draw}\nendstream\nendobj\n");
                long xref = file.Position;
                write("xref\n0 6\n0000000000 65535 f \n");
                for (int i = 1; i < 6; i++) write($"{offsets[i]:D10} 00000 n \n");
                write($"trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            }
        }

        /// <summary> A preview window of the page; its "Drucken" prints the page (as a PDF through the printing system) and closes. </summary>
        public void ShowRibbonPreviewDialog(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            if (_Page == null) CreateDocument();
            using (var preview = new Form { Text = "Druckvorschau", Width = 900, Height = 700, StartPosition = FormStartPosition.CenterParent })
            {
                preview.Controls.Add(new PictureBox { Image = _Page, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
                if (PrintingSystem.GetCommandVisibility(PrintingSystemCommand.Print) != CommandVisibility.None)
                {
                    var print = new Button { Text = "Drucken", Dock = DockStyle.Top, Height = 32 };
                    print.Click += (s, e) => { ExportToPdf(PrintingSystem.Print("", ".pdf")); preview.Close(); };
                    preview.Controls.Add(print);
                }
                preview.ShowDialog();
            }
        }

        public void Dispose()
        {
            _Page?.Dispose();
        }
    }
}
