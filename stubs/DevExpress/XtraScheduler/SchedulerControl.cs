// Stand-in for DevExpress (not served by any registry): the scheduler control.
using System.Windows.Forms;

namespace DevExpress.XtraScheduler
{
    public class SchedulerControl : Control
    {
    }
}
