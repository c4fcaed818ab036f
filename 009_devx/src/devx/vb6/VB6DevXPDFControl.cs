/*
 * Hosts a DevExpress PdfViewer that fills the control and either shows a PDF file or loads one and
 * sends it to a named printer.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraPdfViewer;

namespace devx.vb6
{
    /// <summary>
    /// The PDF viewer the document viewer window shows and prints with.
    /// </summary>
    public class VB6DevXPDFControl : UserControl
    {
        private readonly PdfViewer _PdfViewer = new PdfViewer() { Dock = DockStyle.Fill };

        public VB6DevXPDFControl()
        {
            this.Controls.Add(_PdfViewer);
        }

        public void ShowDocument(string documentPath)
        {
            _PdfViewer.LoadDocument(documentPath);
        }

        public void PrintDocument(string documentPath, string printerName)
        {
            // Printing first loads the file into the same viewer, so it replaces whatever document
            // was shown.
            _PdfViewer.LoadDocument(documentPath);
            _PdfViewer.Print(printerName);
        }
    }
}
