using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using drametro.scheduler.desktop;
using SchedulerTests;
using Appointment = DevExpress.XtraScheduler.Appointment;
using Timer = System.Windows.Forms.Timer;

// The calendar session, the shared scheduler storage and the message director are process-wide: one test after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerCalendar.Tests {
    /// <summary>
    /// The program as it starts on the sample practice (therapist 1, the admin), with its calendar module shown; the
    /// tests share it and each works on its own days and appointments of this week.
    /// </summary>
    public class CalendarFixture : SampleProgramFixture {
        public CalendarFixture() : base(new Size(1280, 1100)) {
            Module = (SchedulerModule)Form.ModulesNavigator.CurrentModule;
            Scheduler = Get<DesktopScheduler>(Module, "_Scheduler");
            InitialDayCount = Scheduler.DayView.DayCount;
            Get<DevExpress.XtraEditors.SplitContainerControl>(Module, "_SplitContainerVertical").SplitterPosition = 1000;
            LCSession.CurrentSession.UserSetting.ConfirmChanges = false;
            Pump();
        }

        public SchedulerModule Module { get; }
        internal DesktopScheduler Scheduler { get; }
        public int InitialDayCount { get; }

        public void Click(Point at, MouseButtons button = MouseButtons.Left) {
            Mouse(Scheduler, "OnMouseDown", at, button);
            Mouse(Scheduler, "OnMouseUp", at, button);
            Pump(50);
        }

        /// <summary>Presses at one point, moves over the way to the other and releases there.</summary>
        public void Drag(Point from, Point to) {
            Mouse(Scheduler, "OnMouseDown", from);
            Mouse(Scheduler, "OnMouseMove", new Point(from.X + 8, from.Y));
            Mouse(Scheduler, "OnMouseMove", new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Mouse(Scheduler, "OnMouseMove", to);
            Mouse(Scheduler, "OnMouseUp", to);
            Pump(50);
        }

        /// <summary>The centre of the time cell of the resource (by caption) that starts at the time.</summary>
        public Point Cell(string resource, DateTime start, int down = 0) {
            TimeCell cell = Scheduler.ActiveView.ViewInfo.CellContainers.Where(c => c.Resource.Caption == resource)
                                     .SelectMany(c => c.Cells).Cast<TimeCell>().Single(c => c.Interval.Start == start);
            return new Point(cell.Bounds.X + cell.Bounds.Width / 2, cell.Bounds.Y + cell.Bounds.Height / 2 + down);
        }

        /// <summary>The bounds of the appointment as drawn in the column of the resource.</summary>
        public Rectangle Bounds(Appointment appointment, string resource) {
            return Scheduler.ActiveView.ViewInfo.GetAllAppointmentViewInfos().Single(a => a.Appointment == appointment && a.Resource.Caption == resource).Bounds;
        }

        public Appointment Appointment(int oid) {
            return SchedulerMinister.TK.Storage.Appointments.Single(a => Equals(a.CustomFields["XPObjectOid"], oid));
        }

        /// <summary>Shows the day in the day view (one day).</summary>
        public void ShowDay(DateTime day) {
            Scheduler.ActiveViewType = SchedulerViewType.Day;
            Scheduler.DayView.DayCount = 1;
            Scheduler.Start = day;
            Pump();
        }

        /// <summary>The items of the context menu the scheduler shows on a right click at the point.</summary>
        public SchedulerPopupMenu RightClick(Point at) {
            SchedulerPopupMenu menu = null;
            PopupMenuShowingEventHandler take = (s, e) => menu = e.Menu;
            Scheduler.PopupMenuShowing += take;
            Cursor.Position = Scheduler.PointToScreen(at);
            Click(at, MouseButtons.Right);
            Scheduler.PopupMenuShowing -= take;
            return menu;
        }

        /// <summary>Runs the action while the next dialog that opens is answered with the result (and records its text).</summary>
        public string Answering(DialogResult answer, Action action) {
            string text = null;
            using (var timer = new Timer { Interval = 50 }) {
                timer.Tick += (s, e) => {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    timer.Stop();
                    text = dialog.Text + ": " + string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text));
                    dialog.DialogResult = answer;
                };
                timer.Start();
                action();
                Pump(50);
            }
            return text;
        }
    }
}
