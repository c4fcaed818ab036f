/*
 * Declares the COM interface for showing or printing a PDF. Its Guid comes from
 * VB6DevXDocumentViewer.InterfaceId, so the interface and its class share one constant.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    [ComVisible(true)]
    [Guid(VB6DevXDocumentViewer.InterfaceId)]
    public interface IVB6DevXDocumentViewer
    {
        [DispId(1)]
        void ShowPDFDocument(string documentPath);
        [DispId(2)]
        void PrintPDFDocument(string documentPath, string printerName);
    }
}
