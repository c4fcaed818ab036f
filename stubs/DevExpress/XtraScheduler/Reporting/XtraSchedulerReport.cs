// Stand-in for DevExpress (not served by any registry): a printed scheduler report.
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraScheduler.Reporting
{
    public class XtraSchedulerReport : XtraReport
    {
        public SchedulerPrintAdapter SchedulerAdapter { get; set; }
    }
}
