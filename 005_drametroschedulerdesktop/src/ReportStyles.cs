/*
 * Lists the layouts a scheduler report can be printed in.
 */
using DevExpress.XtraScheduler;

namespace drametro.scheduler.desktop
{
    public enum ReportStyles
    {
        Daily,
    Weekly,
    Monthly,
    Trifold
    }
}
