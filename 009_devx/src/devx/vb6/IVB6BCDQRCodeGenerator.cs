/*
 * Declares a COM-visible interface whose single method takes payment fields and a decimal amount,
 * and hands back text through two ref strings alongside an int result.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    [ComVisible(true)]
    [Guid("96F1CF25-E8DE-4EC3-8B1E-BE2512065723")]
    public interface IVB6BCDQRCodeGenerator
    {
        /// <summary>
        /// The DispId fixes the number that late-bound COM callers dispatch by.
        /// </summary>
        [DispId(1)]
        int GetBCDQR(string bic,
                    string iban,
                    string creditor,
                    decimal amount,
                    string usage,
                    ref string base64ErrorInfo,
                    ref string base64QRCode);
    }
}
