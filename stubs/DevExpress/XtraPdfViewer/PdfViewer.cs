// Stand-in for DevExpress.XtraPdfViewer.PdfViewer: no PDF renderer is at hand, so the control loads
// the document, counts its pages and shows the file name and page count; printing hands the file to
// a spool folder named after the printer (the temp folder's PdfViewerPrint\<printer name>).
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public class PdfViewer : Control
    {
        public string DocumentFilePath { get; private set; }
        public int PageCount { get; private set; }

        public void LoadDocument(string filePath)
        {
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(filePath));
            if (!text.StartsWith("%PDF-"))
                throw new ArgumentException("Not a PDF document: " + filePath, nameof(filePath));
            this.PageCount = Regex.Matches(text, @"/Type\s*/Page\b").Count;
            this.DocumentFilePath = filePath;
            Invalidate();
        }

        public void Print(string printerName)
        {
            string spool = Path.Combine(Path.GetTempPath(), "PdfViewerPrint", printerName);
            Directory.CreateDirectory(spool);
            File.Copy(this.DocumentFilePath, Path.Combine(spool, Path.GetFileName(this.DocumentFilePath)), true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.DocumentFilePath != null)
                e.Graphics.DrawString(Path.GetFileName(this.DocumentFilePath) + ": " + this.PageCount + " page(s)", this.Font, Brushes.Black, 10, 10);
        }
    }
}
