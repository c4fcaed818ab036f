// Stand-in for DevExpress (not served by any registry): a bar code in a report; QR codes are encoded by QRCoder.
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraPrinting.BarCode;

namespace DevExpress.XtraReports.UI
{
    public class XRBarCode : XRControl
    {
        public BarCodeGeneratorBase Symbology { get; set; }
        public bool ShowText { get; set; } = true;
        /// <summary>The module size follows the control's size (the largest whole number of pixels that fits).</summary>
        public bool AutoModule { get; set; }

        internal override void Draw(Graphics graphics, Rectangle bounds)
        {
            QRCodeGenerator qr = Symbology as QRCodeGenerator;
            if (qr == null || string.IsNullOrEmpty(Text))
                throw new NotSupportedException("The bar code stand-in prints QR codes only.");

            using (QRCoder.QRCodeGenerator generator = new QRCoder.QRCodeGenerator())
            using (QRCoder.QRCodeData data = generator.CreateQrCode(Text, (QRCoder.QRCodeGenerator.ECCLevel)qr.ErrorCorrectionLevel,
                requestedVersion: qr.Version == QRCodeVersion.AutoVersion ? -1 : (int)qr.Version))
            {
                int count = data.ModuleMatrix.Count;
                int module = AutoModule ? Math.Max(1, Math.Min(bounds.Width, bounds.Height) / count) : 1;
                int left = bounds.Left + (bounds.Width - count * module) / 2, top = bounds.Top + (bounds.Height - count * module) / 2;
                for (int y = 0; y < count; y++)
                {
                    BitArray row = data.ModuleMatrix[y];
                    for (int x = 0; x < count; x++)
                        if (row[x]) graphics.FillRectangle(Brushes.Black, left + x * module, top + y * module, module, module);
                }
            }
        }
    }
}
