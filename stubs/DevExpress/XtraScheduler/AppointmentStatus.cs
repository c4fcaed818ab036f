// Stand-in for DevExpress (not served by any registry): a status of the storage, drawn as a coloured strip.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public class AppointmentStatus : UserInterfaceObject, IAppointmentStatus
    {
        public AppointmentStatus(object id, string displayName, string menuCaption) : base(id, displayName, menuCaption)
        {
        }

        public Brush Brush { get; set; } = Brushes.White;

        public void SetBrush(Brush brush)
        {
            Brush = brush;
        }

        public Brush GetBrush()
        {
            return Brush;
        }
    }

    public class AppointmentStatusCollection : Collection<AppointmentStatus>, IAppointmentStatusStorage
    {
        public AppointmentStatus CreateNewStatus(object id, string displayName, string menuCaption)
        {
            return new AppointmentStatus(id, displayName, menuCaption);
        }

        IAppointmentStatus IAppointmentStatusStorage.CreateNewStatus(object id, string displayName, string menuCaption)
        {
            return CreateNewStatus(id, displayName, menuCaption);
        }

        public void AddRange(IEnumerable<IAppointmentStatus> statuses)
        {
            foreach (IAppointmentStatus status in statuses) Add((AppointmentStatus)status);
        }

        /// <summary>The status with this id; null if there is none.</summary>
        public AppointmentStatus GetById(object id)
        {
            return this.FirstOrDefault(s => Equals(s.Id, id));
        }
    }
}
