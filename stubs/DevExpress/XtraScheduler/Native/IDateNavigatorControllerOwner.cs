// Stand-in for DevExpress (not served by any registry): the first and last date a date navigator shows.
using System;

namespace DevExpress.XtraScheduler.Native
{
    public interface IDateNavigatorControllerOwner
    {
        DateTime StartDate { get; }
        DateTime EndDate { get; }
    }
}
