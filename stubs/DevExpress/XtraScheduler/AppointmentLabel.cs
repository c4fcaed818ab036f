// Stand-in for DevExpress (not served by any registry): a label of the storage (a kind of appointment and its colour).
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraScheduler
{
    public class AppointmentLabel : UserInterfaceObject, IAppointmentLabel
    {
        public AppointmentLabel(object id, string displayName, string menuCaption) : base(id, displayName, menuCaption)
        {
        }

        public Color Color { get; set; } = Color.White;

        public void SetColor(Color color)
        {
            Color = color;
        }
    }

    public class AppointmentLabelCollection : Collection<AppointmentLabel>, IAppointmentLabelStorage
    {
        public AppointmentLabel CreateNewLabel(object id, string displayName, string menuCaption)
        {
            return new AppointmentLabel(id, displayName, menuCaption);
        }

        IAppointmentLabel IAppointmentLabelStorage.CreateNewLabel(object id, string displayName, string menuCaption)
        {
            return CreateNewLabel(id, displayName, menuCaption);
        }

        /// <summary>The label with this id; null if there is none.</summary>
        public AppointmentLabel GetById(object id)
        {
            return this.FirstOrDefault(l => Equals(l.Id, id));
        }
    }
}
