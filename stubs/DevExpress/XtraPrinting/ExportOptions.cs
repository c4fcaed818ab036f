// Stand-in for DevExpress (not served by any registry): a report's export settings (the image format).
using System.Drawing.Imaging;

namespace DevExpress.XtraPrinting
{
    public class ExportOptions
    {
        public ImageExportOptions Image { get; } = new ImageExportOptions();
    }

    public class ImageExportOptions
    {
        public ImageFormat Format { get; set; } = ImageFormat.Png;
    }
}
