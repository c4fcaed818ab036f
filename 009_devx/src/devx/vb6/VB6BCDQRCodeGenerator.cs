using System;
using System.Runtime.InteropServices;
using System.Text;
using drametro.zalvoro.ea;
using QRCoder;

namespace devx.vb6
{
    /// <summary>
    /// Makes the EPC ("BCD") QR code of a SEPA credit transfer; the usage becomes the ISO 11649
    /// creditor reference. Returns 0 with the QR code as a Base64 BMP, or -1 with the error text as
    /// Base64 (UTF-8).
    /// </summary>
    [ProgId("zalvoro.vb6.VB6BCDQRCodeGenerator")]
    [Guid(ClassId)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class VB6BCDQRCodeGenerator : IVB6BCDQRCodeGenerator
    {
        public const string ClassId = "43f3d778-0270-4b69-977d-b4b7084f2276";

        public VB6BCDQRCodeGenerator() { }

        public int GetBCDQR(string bic,
                            string iban,
                            string creditor,
                            decimal amount,
                            string usage,
                            ref string base64ErrorInfo,
                            ref string base64QRCode)
        {
            try
            {
                var data = new EPCQRCodeData() { BIC = bic, IBAN = iban, CreditorName = creditor, Amount = amount };
                data.CreateAndSetCreditorReference(usage);
                // The EPC asks for error correction level M; the default charset ISO 8859-1 is QRCoder's
                // default byte encoding.
                using (var generator = new QRCodeGenerator())
                using (var qrCodeData = generator.CreateQrCode(data.ToEPCText(), QRCodeGenerator.ECCLevel.M, data.CharCode == EPCQRCodeData.EPCQRCharCode.utf8))
                {
                    base64QRCode = Convert.ToBase64String(new BitmapByteQRCode(qrCodeData).GetGraphic(5));
                }
                base64ErrorInfo = "";
                return 0;
            }
            catch (Exception ex)
            {
                base64ErrorInfo = Convert.ToBase64String(Encoding.UTF8.GetBytes(ex.Message));
                base64QRCode = "";
                return -1;
            }
        }
    }
}
