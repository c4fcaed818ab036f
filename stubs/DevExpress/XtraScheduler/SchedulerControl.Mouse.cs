// Stand-in for DevExpress (not served by any registry): mouse and keyboard of the scheduler control: selecting
// cells and appointments, dragging (Ctrl: copying) and resizing appointments, the context menu, Delete, and the
// in-place editor of an appointment's subject.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraScheduler.Drawing;
using DevExpress.XtraScheduler.Internal.Implementations;

namespace DevExpress.XtraScheduler
{
    public partial class SchedulerControl
    {
        enum Gesture { None, Press, Move, Resize, SelectCells }

        Gesture _Gesture;
        SchedulerHitTest _PressTest;
        Point _PressPoint;
        TimeCell _PressCell, _TargetCell;
        Appointment _DragSource, _DragEdited;
        bool _DragCopy, _DragAllow, _CtrlDown;
        TextBox _InplaceEditor;

        bool pCopyKey => _CtrlDown || (ModifierKeys & Keys.Control) == Keys.Control;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (CanFocus) Focus();
            SchedulerHitInfo hit = ActiveView.ViewInfo.CalcHitInfo(e.Location, false);
            if (e.Button == MouseButtons.Right && !OptionsBehavior.SelectOnRightClick) return;
            if (hit.ViewInfo is AppointmentViewInfo appointment)
            {
                pSelectAppointment(appointment.Appointment);
                if (e.Button != MouseButtons.Left) return;
                _Gesture = Gesture.Press;
                _PressTest = hit.HitTest;
                _PressPoint = e.Location;
                _PressCell = hit.NextHitInfo?.ViewInfo as TimeCell;
                _DragSource = appointment.Appointment;
            }
            else if (hit.ViewInfo is TimeCell cell)
            {
                if (e.Button == MouseButtons.Right && pIsSelected(cell)) return;
                SelectedAppointments.Clear();
                pSelectCell(cell);
                if (e.Button == MouseButtons.Left) { _Gesture = Gesture.SelectCells; _PressCell = cell; }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_Gesture == Gesture.None) return;
            TimeCell cell = ActiveView.ViewInfo.CellNear(e.Location);
            if (_Gesture == Gesture.SelectCells)
            {
                if (cell != null && Equals(cell.Resource.Id, _PressCell.Resource.Id))
                {
                    SelectedInterval = TimeInterval.Union(_PressCell.Interval, cell.Interval);
                    pLayoutChanged();
                }
                return;
            }
            if (_Gesture == Gesture.Press)
            {
                Size drag = SystemInformation.DragSize;
                if (Math.Abs(e.X - _PressPoint.X) <= drag.Width && Math.Abs(e.Y - _PressPoint.Y) <= drag.Height) return;
                if (_PressCell == null) { _Gesture = Gesture.None; return; }
                _Gesture = _PressTest == SchedulerHitTest.AppointmentContent ? Gesture.Move : Gesture.Resize;
                _TargetCell = null;
            }
            if (cell == null || cell == _TargetCell || cell.Interval.Equals(_TargetCell?.Interval) && cell.Resource == _TargetCell?.Resource) return;
            _TargetCell = cell;
            if (_Gesture == Gesture.Move) pDragTo(cell);
            else pResizeTo(cell);
            pLayoutChanged();
        }

        /// <summary>The dragged appointment moves by the distance from the pressed cell to this one, onto its resource.</summary>
        void pDragTo(TimeCell cell)
        {
            _DragCopy = pCopyKey;
            var edited = (AppointmentInstance)((AppointmentInstance)_DragSource).Copy();
            edited.Start = _DragSource.Start + (cell.Interval.Start - _PressCell.Interval.Start);
            if (cell.Resource != ResourceEmpty.Resource && !Equals(cell.Resource.Id, _PressCell.Resource.Id))
                edited.ResourceId = cell.Resource.Id;
            _DragEdited = edited;
            var e = new AppointmentDragEventArgs(_DragSource, edited, _DragCopy);
            AppointmentDrag?.Invoke(this, e);
            _DragAllow = e.Allow;
            Cursor = _DragAllow ? (_DragCopy ? Cursors.Hand : Cursors.SizeAll) : Cursors.No;
        }

        /// <summary>The pressed edge of the appointment goes to the edge of this cell.</summary>
        void pResizeTo(TimeCell cell)
        {
            var edited = (AppointmentInstance)((AppointmentInstance)_DragSource).Copy();
            bool atStart = _PressTest == SchedulerHitTest.AppointmentResizingTopEdge || _PressTest == SchedulerHitTest.AppointmentResizingLeftEdge;
            if (atStart) { DateTime end = edited.End; edited.Start = cell.Interval.Start < end ? cell.Interval.Start : end - cell.Interval.Duration; edited.End = end; }
            else edited.End = cell.Interval.End > edited.Start ? cell.Interval.End : edited.Start + cell.Interval.Duration;
            _DragEdited = edited;
            _DragCopy = false;
            var e = new AppointmentResizeEventArgs(_DragSource, edited, atStart ? ResizedSide.AtStartTime : ResizedSide.AtEndTime);
            AppointmentResizing?.Invoke(this, e);
            _DragAllow = !e.Handled || e.Allow;
            Cursor = !_DragAllow ? Cursors.No : ActiveView is DayView ? Cursors.SizeNS : Cursors.SizeWE;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Gesture gesture = _Gesture;
            Appointment source = _DragSource, edited = _DragEdited;
            bool allow = _DragAllow, copy = _DragCopy;
            pEndGesture();
            if (gesture == Gesture.Move && edited != null && allow)
            {
                var drop = new AppointmentDragEventArgs(source, edited, copy);
                AppointmentDrop?.Invoke(this, drop);
                if (drop.Allow)
                {
                    if (copy) { _Storage.Appointments.Add(edited); pSelectAppointment(edited); }
                    else ((AppointmentInstance)source).Assign(edited);
                }
            }
            else if (gesture == Gesture.Resize && edited != null && allow)
            {
                ((AppointmentInstance)source).Assign(edited);
                // The side passed here is always AtEndTime in this stub, even after the start edge
                // was dragged, whereas DevExpress reports in AppointmentResized the edge that
                // actually moved.
                AppointmentResized?.Invoke(this, new AppointmentResizeEventArgs(source, edited, ResizedSide.AtEndTime));
            }
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right) pShowPopupMenu(e.Location);
        }

        void pEndGesture()
        {
            bool shown = _DragEdited != null;
            _Gesture = Gesture.None;
            _DragEdited = null;
            _TargetCell = null;
            _DragSource = null;
            if (Cursor != Cursors.Default) Cursor = Cursors.Default;
            if (shown) pLayoutChanged();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_ScrollBar.Visible) _ScrollBar.Value = Math.Max(0, Math.Min(_ScrollBar.Maximum, _ScrollBar.Value - Math.Sign(e.Delta) * 2));
        }

        /// <summary>
        /// Only Escape (ending a gesture) and Delete are handled in this stub; the DevExpress
        /// control also moves the cell selection with the arrow keys.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.ControlKey) _CtrlDown = true;
            if (e.Handled) return;
            if (e.KeyCode == Keys.Escape && _Gesture != Gesture.None) { pEndGesture(); e.Handled = true; }
            else if (e.KeyCode == Keys.Delete && SelectedAppointments.Count > 0)
            {
                foreach (AppointmentInstance a in SelectedAppointments.ToList()) a.Delete();
                e.Handled = true;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.ControlKey) _CtrlDown = false;
        }

        protected override bool IsInputKey(Keys keyData) => (keyData & Keys.KeyCode) == Keys.Delete || base.IsInputKey(keyData);

        #region context menu

        /// <summary>The menu of the appointment or the cells under the point; PopupMenuShowing may change it before it shows.</summary>
        void pShowPopupMenu(Point location)
        {
            SchedulerHitInfo hit = ActiveView.ViewInfo.CalcHitInfo(location, false);
            bool onAppointment = hit.ViewInfo is AppointmentViewInfo && SelectedAppointments.Count > 0;
            // These menus hold fewer items than the DevExpress ones, whose default menu also
            // offers recurring appointments and events, going to a date and changing the view.
            // Their captions are fixed German text here, while DevExpress takes them from its
            // localizer.
            var menu = new SchedulerPopupMenu(onAppointment ? SchedulerMenuItemId.AppointmentMenu : SchedulerMenuItemId.DefaultMenu);
            if (onAppointment)
            {
                Appointment appointment = SelectedAppointments[0];
                menu.Items.Add(new SchedulerMenuItem("Öffnen", (s, e) => pShowEditForm(appointment)) { Id = SchedulerMenuItemId.OpenAppointment });
                var statuses = new SchedulerPopupMenu(SchedulerMenuItemId.StatusSubMenu) { Caption = "Status", BeginGroup = true };
                foreach (AppointmentStatus status in _Storage.Appointments.Statuses)
                    statuses.Items.Add(new SchedulerMenuItem(status.DisplayName, (s, e) => appointment.StatusKey = status.Id));
                menu.Items.Add(statuses);
                menu.Items.Add(new SchedulerMenuItem("Löschen", (s, e) => ((AppointmentInstance)appointment).Delete()) { Id = SchedulerMenuItemId.DeleteAppointment, BeginGroup = true });
            }
            else
            {
                menu.Items.Add(new SchedulerMenuItem("Neuer Termin", (s, e) => pNewAppointment(false)) { Id = SchedulerMenuItemId.NewAppointment });
                menu.Items.Add(new SchedulerMenuItem("Neues ganztägiges Ereignis", (s, e) => pNewAppointment(true)) { Id = SchedulerMenuItemId.NewAllDayEvent });
                menu.Items.Add(new SchedulerMenuItem("Heute", (s, e) => Start = DateTime.Today) { Id = SchedulerMenuItemId.GotoToday, BeginGroup = true });
            }
            var showing = new PopupMenuShowingEventArgs(menu);
            PopupMenuShowing?.Invoke(this, showing);
            if (showing.Menu == null) return;
            ContextMenuStrip strip = showing.Menu.pCreateStrip();
            strip.Closed += (s, e) => BeginInvoke((Action)strip.Dispose);
            strip.Show(this, location);
        }

        /// <summary>A new appointment at the selected cells: InitNewAppointment, then the edit form (none here, unless a handler shows its own).</summary>
        void pNewAppointment(bool allDay)
        {
            Appointment appointment = _Storage.CreateAppointment(AppointmentType.Normal);
            appointment.Start = SelectedInterval.Start;
            appointment.End = SelectedInterval.End;
            appointment.AllDay = allDay;
            if (SelectedResource != ResourceEmpty.Resource) appointment.ResourceId = SelectedResource.Id;
            InitNewAppointment?.Invoke(this, new AppointmentEventArgs(appointment));
            if (!pShowEditForm(appointment)) _Storage.Appointments.Add(appointment);
        }

        /// <summary>True if a handler showed its own form.</summary>
        bool pShowEditForm(Appointment appointment)
        {
            var e = new AppointmentFormEventArgs(appointment);
            EditAppointmentFormShowing?.Invoke(this, e);
            return e.Handled;
        }

        #endregion

        #region in-place editor

        /// <summary>An editor for the subject over the appointment, if AllowInplaceEditor allows it; Enter or leaving keeps the text, Esc drops it.</summary>
        internal void pShowInplaceEditor(Appointment appointment)
        {
            var allow = new AppointmentOperationEventArgs(appointment) { Allow = OptionsCustomization.AllowInplaceEditor != UsedAppointmentType.None };
            AllowInplaceEditor?.Invoke(this, allow);
            if (!allow.Allow) return;
            AppointmentViewInfo vi = ActiveView.ViewInfo.GetAllAppointmentViewInfos().FirstOrDefault(a => a.Appointment == appointment);
            if (vi == null) return;
            pCloseInplaceEditor(false);
            var editor = new TextBox { Multiline = true, Bounds = vi.Bounds, Text = appointment.Subject, BorderStyle = System.Windows.Forms.BorderStyle.None };
            var showing = new InplaceEditorEventArgs(appointment, editor);
            InplaceEditorShowing?.Invoke(this, showing);
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; pCloseInplaceEditor(true); }
                else if (e.KeyCode == Keys.Escape) { e.SuppressKeyPress = true; pCloseInplaceEditor(false); }
            };
            editor.Leave += (s, e) => pCloseInplaceEditor(true);
            editor.Tag = appointment;
            _InplaceEditor = editor;
            Controls.Add(editor);
            editor.Focus();
        }

        void pCloseInplaceEditor(bool keep)
        {
            TextBox editor = _InplaceEditor;
            if (editor == null) return;
            _InplaceEditor = null;
            var appointment = (Appointment)editor.Tag;
            if (keep && !appointment.IsDisposed && editor.Text != (appointment.Subject ?? "")) appointment.Subject = editor.Text;
            Controls.Remove(editor);
            editor.Dispose();
            Focus();
        }

        #endregion
    }
}
