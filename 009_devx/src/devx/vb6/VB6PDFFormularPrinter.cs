using System;
using System.Runtime.InteropServices;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.AcroForms;
using PdfSharpCore.Pdf.IO;

namespace devx.vb6
{
    /// <summary>
    /// Fills the form's fields by name, saves the result as the document and shows it in the
    /// document viewer, from where it is printed.
    /// </summary>
    [ProgId("zalvoro.vb6.VB6PDFFormularPrinter")]
    [Guid(ClassId)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class VB6PDFFormularPrinter : IVB6PDFFormularPrinter
    {
        public const string ClassId = "7fd1c435-31eb-4fd9-8f29-6b9e3cba4754";

        public VB6PDFFormularPrinter() { }

        public void FillAndShowDocument(string formularPath,
                                        string documentPath,
                                        ref String[] fields,
                                        ref String[] values)
        {
            using (PdfDocument document = PdfReader.Open(formularPath, PdfDocumentOpenMode.Modify))
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    PdfAcroField field = document.AcroForm.Fields[fields[i]];
                    if (field is PdfTextField textField)
                        textField.Text = values[i];
                    else
                        field.Value = new PdfString(values[i]);
                }
                // Viewers draw the fields anew from their values.
                document.AcroForm.Elements.SetBoolean(PdfAcroForm.Keys.NeedAppearances, true);
                document.Save(documentPath);
            }
            new VB6DevXDocumentViewer().ShowPDFDocument(documentPath);
        }
    }
}
