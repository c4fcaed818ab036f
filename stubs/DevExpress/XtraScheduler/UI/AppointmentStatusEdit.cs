// Stand-in for DevExpress (not served by any registry): a combo box of the statuses of a storage; its edit value is
// the chosen status.
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraScheduler.UI
{
    public class AppointmentStatusEdit : ImageComboBoxEdit
    {
        SchedulerStorage _Storage;

        /// <summary> Setting it lists the storage's statuses. </summary>
        public SchedulerStorage Storage
        {
            get { return _Storage; }
            set
            {
                _Storage = value;
                Properties.Items.Clear();
                if (value != null)
                    Properties.Items.AddRange(value.Appointments.Statuses.Select(s => new ImageComboBoxItem(s.DisplayName, s, -1)));
            }
        }

        public AppointmentStatus Status
        {
            get { return EditValue as AppointmentStatus; }
            set { EditValue = value; }
        }
    }
}
