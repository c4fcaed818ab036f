// Stand-in for DevExpress (not served by any registry): appointments dragged onto the scheduler from outside (drag
// data holding SchedulerDragData, such as a list turns its rows into): over a cell, the dragged appointment moves to
// the cell's time and resource and AppointmentDrag decides the drop effect; on the drop, AppointmentDrop may refuse
// it, else the appointment joins the storage and is selected.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Internal.Implementations;

namespace DevExpress.XtraScheduler
{
    public partial class SchedulerControl
    {
        bool _DragFromOutside;

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            var data = e.Data?.GetData(typeof(SchedulerDragData)) as SchedulerDragData;
            if (data?.PrimaryAppointment == null) return;
            pEndGesture();
            _DragFromOutside = true;
            _DragSource = data.PrimaryAppointment;
            _DragAllow = false;
            e.Effect = DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (!_DragFromOutside) return;
            TimeCell cell = ActiveView.ViewInfo.CellNear(PointToClient(new Point(e.X, e.Y)));
            if (cell != null && (cell != _TargetCell || _DragEdited == null))
            {
                _TargetCell = cell;
                var edited = (AppointmentInstance)((AppointmentInstance)_DragSource).Copy();
                edited.Start = cell.Interval.Start;
                edited.End = cell.Interval.Start + (_DragSource.Duration > System.TimeSpan.Zero ? _DragSource.Duration : cell.Interval.Duration);
                if (cell.Resource != ResourceEmpty.Resource) edited.ResourceId = cell.Resource.Id;
                _DragEdited = edited;
                _DragCopy = false;
                var drag = new AppointmentDragEventArgs(_DragSource, edited, false);
                AppointmentDrag?.Invoke(this, drag);
                _DragAllow = drag.Allow;
                pLayoutChanged();
            }
            e.Effect = _DragEdited != null && _DragAllow ? DragDropEffects.Move : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (!_DragFromOutside) return;
            Appointment source = _DragSource, edited = _DragEdited;
            bool allow = _DragAllow;
            pEndDragFromOutside();
            if (edited == null || !allow) return;
            var drop = new AppointmentDragEventArgs(source, edited, false);
            AppointmentDrop?.Invoke(this, drop);
            if (!drop.Allow) return;
            _Storage.Appointments.Add(edited);
            pSelectAppointment(edited);
        }

        protected override void OnDragLeave(System.EventArgs e)
        {
            base.OnDragLeave(e);
            if (_DragFromOutside) pEndDragFromOutside();
        }

        void pEndDragFromOutside()
        {
            _DragFromOutside = false;
            pEndGesture();
        }
    }
}
