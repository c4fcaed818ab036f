// Stand-in for DevExpress (not served by any registry): prints the content of a RichTextBox through a printing
// system; the preview is a plain window with the document.
using System;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;

namespace DevExpress.XtraPrintingLinks
{
    public class RichTextBoxLink : IDisposable
    {
        readonly PrintingSystem _PrintingSystem;

        public RichTextBoxLink(PrintingSystem printingSystem)
        {
            _PrintingSystem = printingSystem;
        }

        public RichTextBox RichTextBox { get; set; }

        public void ShowPreviewDialog()
        {
            using (var preview = new PrintPreviewFormEx(_PrintingSystem, RichTextBox.Rtf))
                preview.ShowDialog();
        }

        public void Dispose()
        {
        }
    }
}
