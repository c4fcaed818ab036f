/*
 * Static factory method that takes a VPAbrechnung and returns an IVPExporter, here null.
 */
namespace cyrivo.app.core
{
    public static class VPExportFactory
    {
        public static IVPExporter GetVPExporter(VPAbrechnung abr)
        {
            return null;
        }
    }
}
