using System.Collections.Generic;
using DevExpress.XtraScheduler;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Ordnet die Ressourcen des Kalenders nach der Reihenfolge (Order) ihrer Einstellung für den
    /// aktuellen Benutzer; Ressourcen ohne Einstellung kommen ans Ende.
    /// </summary>
    internal class ResourceOrderComparer : IComparer<Resource>
    {
        private readonly SchedulerStorage _Storage;

        public ResourceOrderComparer(SchedulerStorage storage)
        {
            _Storage = storage;
        }

        public int Compare(Resource x, Resource y)
        {
            return pOrder(x).CompareTo(pOrder(y));
        }

        private int pOrder(Resource resource)
        {
            LCResource res = resource.GetSourceObject(_Storage) as LCResource;
            LCResourceSetting setting = res == null ? null : LCDBMinister.CollLCResourceSetting.ResourceSetting(res.Oid);
            return setting == null ? int.MaxValue : setting.Order;
        }
    }
}
