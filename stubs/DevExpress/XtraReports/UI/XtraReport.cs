// Stand-in for DevExpress (not served by any registry): a printed report.
using System.ComponentModel;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        public string Name { get; set; }
    }
}
