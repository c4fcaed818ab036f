/*
 * Implements IVB6DevXDocumentViewer as a creatable COM class around VB6DevXPDFControl. Showing a
 * document puts the control in a modal DevExpress form, while printing uses a control that is
 * never placed in a window.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Drawing.Printing;

namespace devx.vb6
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the declared interface to COM, so its DispIds define
    /// what callers reach.
    /// </summary>
    [ProgId("zalvoro.vb6.VB6DevXDocumentViewer")]
    [Guid(ClassId)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class VB6DevXDocumentViewer : IVB6DevXDocumentViewer
    {
        /// <summary>
        /// The interface's Guid attribute references this constant, so editing it changes the
        /// interface identity too.
        /// </summary>
        public const string InterfaceId = "dd7f2011-79de-4c8e-86c7-008ae3c2189a";
        public const string ClassId = "666e4748-9ee4-4421-816a-f08e8d1b0d47";

        /// <summary>
        /// COM activation needs a public parameterless constructor.
        /// </summary>
        public VB6DevXDocumentViewer() { }

        public void ShowPDFDocument(string documentPath)
        {
            // The using block disposes the form, and the control it holds, after ShowDialog
            // returns.
            using (var form = new XtraForm())
            {
                form.ShowIcon = false;
                form.ShowInTaskbar = false;
                form.MinimizeBox = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(1000, 800);
                form.Text = Path.GetFileName(documentPath);
                var pdfControl = new VB6DevXPDFControl() { Dock = DockStyle.Fill };
                form.Controls.Add(pdfControl);
                // The document is loaded before ShowDialog, which blocks until the user closes the
                // form.
                pdfControl.ShowDocument(documentPath);
                form.ShowDialog();
            }
        }

        public void PrintPDFDocument(string documentPath, string printerName)
        {
            using (var control = new VB6DevXPDFControl())
            {
                control.PrintDocument(documentPath, printerName);
            }
        }

    }


}
