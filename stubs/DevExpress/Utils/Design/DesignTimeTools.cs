// Stand-in for DevExpress (not served by any registry): tells whether code runs inside a form designer.
using System.ComponentModel;

namespace DevExpress.Utils.Design
{
    public static class DesignTimeTools
    {
        public static bool IsDesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }
    }
}
