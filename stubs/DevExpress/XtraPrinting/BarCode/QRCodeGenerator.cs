// Stand-in for DevExpress (not served by any registry): the QR code symbology and its settings.
namespace DevExpress.XtraPrinting.BarCode
{
    public enum QRCodeCompactionMode { Numeric, AlphaNumeric, Byte }

    /// <summary>In QRCoder's order of its ECC levels.</summary>
    public enum QRCodeErrorCorrectionLevel { L, M, Q, H }

    public enum QRCodeVersion { AutoVersion = 0 }

    public abstract class BarCodeGeneratorBase { }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        /// <summary>QRCoder chooses the mode from the text; Byte holds any text.</summary>
        public QRCodeCompactionMode CompactionMode { get; set; } = QRCodeCompactionMode.AlphaNumeric;
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = QRCodeErrorCorrectionLevel.M;
        public QRCodeVersion Version { get; set; }
    }
}
