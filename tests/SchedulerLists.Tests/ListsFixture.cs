using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using drametro.scheduler.desktop;
using SchedulerTests;
using Timer = System.Windows.Forms.Timer;

// The calendar session, the shared scheduler storage and the message director are process-wide: one test after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerLists.Tests {
    /// <summary>All test classes share one program (its session and storage are process-wide).</summary>
    [Xunit.CollectionDefinition("Program")]
    public class ProgramCollection : Xunit.ICollectionFixture<ListsFixture> {
    }

    /// <summary>
    /// The program as it starts on the sample practice (therapist 1, the admin), calendar module first; the tests
    /// switch to the appointment list or work in the calendar's patient list.
    /// </summary>
    public class ListsFixture : SampleProgramFixture {
        public ListsFixture() : base(new Size(1280, 1100)) {
            Calendar = (SchedulerModule)Form.ModulesNavigator.CurrentModule;
            // room for the work time of a day in the calendar
            Get<DevExpress.XtraEditors.SplitContainerControl>(Calendar, "_SplitContainerVertical").SplitterPosition = 1000;
            LCSession.CurrentSession.UserSetting.ConfirmChanges = false;
        }

        public SchedulerModule Calendar { get; }

        /// <summary>The appointment's patient as the cache file holds it (read anew, as after a restart).</summary>
        internal static LCPatient Stored(int appointmentOid) => new DevExpress.Xpo.Session().GetObjectByKey<LCAppointment>(appointmentOid).Patients.Single();

        internal DesktopScheduler Scheduler => Get<DesktopScheduler>(Calendar, "_Scheduler");

        /// <summary>Shows the day in the calendar's day view (one day).</summary>
        public void ShowDay(DateTime day) {
            Show("Kalender");
            Scheduler.ActiveViewType = DevExpress.XtraScheduler.SchedulerViewType.Day;
            Scheduler.DayView.DayCount = 1;
            Scheduler.Start = day;
            Pump();
        }

        /// <summary>The centre of the calendar's time cell of the resource (by caption) that starts at the time.</summary>
        public Point Cell(string resource, DateTime start) {
            var cell = Scheduler.ActiveView.ViewInfo.CellContainers.Where(c => c.Resource.Caption == resource)
                                .SelectMany(c => c.Cells).Cast<DevExpress.XtraScheduler.Drawing.TimeCell>().Single(c => c.Interval.Start == start);
            return new Point(cell.Bounds.X + cell.Bounds.Width / 2, cell.Bounds.Y + cell.Bounds.Height / 2);
        }

        /// <summary>Presses at one cell of the calendar, moves over the way to the other and releases there.</summary>
        public void Drag(Point from, Point to) {
            Mouse(Scheduler, "OnMouseDown", from);
            Mouse(Scheduler, "OnMouseMove", new Point(from.X + 8, from.Y));
            Mouse(Scheduler, "OnMouseMove", to);
            Mouse(Scheduler, "OnMouseUp", to);
            Pump(50);
        }

        /// <summary>Chooses the item of the calendar's context menu at the cell.</summary>
        public void ChooseInMenu(Point at, string caption) {
            DevExpress.XtraScheduler.SchedulerPopupMenu menu = null;
            DevExpress.XtraScheduler.PopupMenuShowingEventHandler take = (s, e) => menu = e.Menu;
            Scheduler.PopupMenuShowing += take;
            Cursor.Position = Scheduler.PointToScreen(at);
            Mouse(Scheduler, "OnMouseDown", at, MouseButtons.Right);
            Mouse(Scheduler, "OnMouseUp", at, MouseButtons.Right);
            Scheduler.PopupMenuShowing -= take;
            menu.Items.Single(i => i.Caption == caption).GenerateClickEvent();
            Pump(50);
        }

        /// <summary>Shows the module of the navigation link (by caption) as a click on it does.</summary>
        public BaseModule Show(string caption) {
            var link = Get<DevExpress.XtraNavBar.NavBarGroup>(Form, "_NavBarGroupModules").ItemLinks.Single(l => l.Item.Caption == caption);
            Call(Form, "pShowModule", link);
            Pump();
            return Form.ModulesNavigator.CurrentModule;
        }

        /// <summary>The control of the type with the text, anywhere inside the parent.</summary>
        public static T Find<T>(Control parent, string text) where T : Control {
            foreach (Control child in parent.Controls) {
                if (child is T found && found.Text == text) return found;
                T inner = Find<T>(child, text);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>A click with the left button at the point of the control.</summary>
        public static void Press(Control control, Point at) {
            Mouse(control, "OnMouseDown", at);
            Mouse(control, "OnMouseUp", at);
            Pump(50);
        }

        /// <summary>Runs the action while the next dialog that opens is answered with the result; its title and text.</summary>
        public static string Answering(DialogResult answer, Action action) {
            return Answering(action, dialog => answer).FirstOrDefault();
        }

        /// <summary>Runs the action while the dialogs that open one after the other are answered by the functions (which may
        /// work in the dialog first; None leaves it to close itself); the titles and texts of the dialogs.</summary>
        public static string[] Answering(Action action, params Func<Form, DialogResult>[] answers) {
            var texts = new System.Collections.Generic.List<string>();
            Form handled = null;
            using (var timer = new Timer { Interval = 50 }) {
                timer.Tick += (s, e) => {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (dialog == null || dialog == handled || texts.Count >= answers.Length) return;
                    handled = dialog;
                    // Mono's message box draws its text, held in the field msgbox_text
                    object message = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog);
                    texts.Add(dialog.Text + ": " + (message ?? string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text))));
                    DialogResult answer = answers[texts.Count - 1](dialog);
                    if (dialog.Visible && answer != DialogResult.None) dialog.DialogResult = answer;
                };
                timer.Start();
                action();
                Pump(50);
            }
            return texts.ToArray();
        }
    }
}
