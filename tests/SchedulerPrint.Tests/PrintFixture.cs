using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using drametro.helper;
using drametro.scheduler.desktop;
using SamplePractice;
using Timer = System.Windows.Forms.Timer;

// The calendar session, the shared scheduler storage and the message director are process-wide: one test after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerPrint.Tests {
    /// <summary>
    /// The program as it starts on the sample practice (therapist 1, the admin): the calendar module first, then the
    /// print module opened from the navigation.
    /// </summary>
    public class PrintFixture : IDisposable {
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "drametro-" + Guid.NewGuid().ToString("N"));

        public PrintFixture() {
            UseCulture();
            string mdb = Path.Combine(_Folder, "Praxis.mdb");
            drametro.scheduler.SQLiteConnection.DBFolder = Path.Combine(_Folder, "drametro");
            SampleData.Create(mdb, drametro.scheduler.SQLiteConnection.DBFolder);
            string error = Program.EstablishConnections(new[] { mdb, "geheim", "1" });
            if (error != null) throw new InvalidOperationException(error);
            Form = new MainForm { StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(1280, 1000) };
            Form.Show();
            Pump();
            Calendar = (SchedulerModule)Form.ModulesNavigator.CurrentModule;
            Report = (ReportModule)Show(typeof(ReportModule));
        }

        /// <summary>Austrian German, as the practice runs (on the thread at hand and on new ones).</summary>
        public static void UseCulture() {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-AT");
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture;
        }

        internal MainForm Form { get; }
        public SchedulerModule Calendar { get; }
        public ReportModule Report { get; }

        /// <summary>Monday of this week: the sample appointments lie on Monday to Friday.</summary>
        public DateTime Monday => DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

        /// <summary>Shows the module as a click in the navigation does (through the main window's message).</summary>
        internal BaseModule Show(Type module) {
            MsgDirector.Msg.Distribute(new MsgActivateThisModule(module));
            Pump();
            return Form.ModulesNavigator.CurrentModule;
        }

        public T Item<T>(string caption) where T : BarItem => Form.Ribbon.Items.OfType<T>().Distinct().Single(i => i.Caption == caption);

        /// <summary>The preview the print module shows.</summary>
        public ReportPreviewControlBase Preview => Get<ReportPreviewControlBase>(Report, "_ActiveReport");

        /// <summary>A ribbon editor of the shown preview (a field of its menu minister).</summary>
        public BarEditItem Edit(string field) => Get<BarEditItem>(Get<object>(Preview, "_MenuMinister"), field);

        public void Dispose() {
            Form.Close();
            Form.Dispose();
            AccessConnection.CloseConnection();
            try { Directory.Delete(_Folder, true); } catch { }
        }

        public static T Get<T>(object owner, string field) {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Lets timers and posted calls of the window run.</summary>
        public static void Pump(int ms = 150) {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(5); }
        }

        /// <summary>Runs the action while each modal window that opens is handled by the answer (which closes it); returns their titles.</summary>
        public static string Answering(Func<Form, bool> answer, Action action) {
            string titles = "";
            using (var timer = new Timer { Interval = 100 }) {
                timer.Tick += (s, e) => {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    timer.Stop();
                    titles += dialog.Text + "|";
                    if (answer(dialog)) timer.Start();
                };
                timer.Start();
                action();
                Pump(100);
            }
            return titles;
        }
    }
}
