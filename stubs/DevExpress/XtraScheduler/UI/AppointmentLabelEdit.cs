// Stand-in for DevExpress (not served by any registry): a combo box of the labels of a storage; its edit value is
// the chosen label.
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraScheduler.UI
{
    public class AppointmentLabelEdit : ImageComboBoxEdit
    {
        ISchedulerStorage _Storage;

        /// <summary> Setting it lists the storage's labels. </summary>
        public ISchedulerStorage Storage
        {
            get { return _Storage; }
            set
            {
                _Storage = value;
                Properties.Items.Clear();
                if (value is SchedulerStorage storage)
                    Properties.Items.AddRange(storage.Appointments.Labels.Select(l => new ImageComboBoxItem(l.DisplayName, l, -1)));
            }
        }
    }
}
