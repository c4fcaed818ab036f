/*
 * Declares a COM interface that takes a form file path, an output document path, and field and
 * value arrays passed side by side.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    [Guid("C47BB47B-E6CB-465E-977C-F8D3BB11C543")]
    [ComVisible(true)]
    public interface IVB6PDFFormularPrinter
    {
        /// <summary>
        /// Ref string arrays are marshalled to COM as SAFEARRAY pointers.
        /// </summary>
        [DispId(1)]
        void FillAndShowDocument(string formularPath,
                                 string documentPath,
                                 ref String[] fields,
                                 ref String[] values);
    }
}
