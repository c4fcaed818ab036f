using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using drametro.scheduler.desktop;
using SamplePractice;

// The calendar session, the shared scheduler storage and the message director are process-wide: one test after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerOptions.Tests {
    /// <summary>
    /// The program as it starts on the sample practice (therapist 1, the admin), with its calendar module shown; the
    /// options popup opens from the calendar ribbon's "Optionen" button.
    /// </summary>
    public class OptionsFixture : IDisposable {
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "drametro-" + Guid.NewGuid().ToString("N"));

        public OptionsFixture() {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-AT");
            string mdb = Path.Combine(_Folder, "Praxis.mdb");
            drametro.scheduler.SQLiteConnection.DBFolder = Path.Combine(_Folder, "drametro");
            SampleData.Create(mdb, drametro.scheduler.SQLiteConnection.DBFolder);
            string error = Program.EstablishConnections(new[] { mdb, "geheim", "1" });
            if (error != null) throw new InvalidOperationException(error);
            Form = new MainForm { StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = new Size(1280, 1100) };
            Form.Show();
            Pump();
            Module = (SchedulerModule)Form.ModulesNavigator.CurrentModule;
            Scheduler = Get<DesktopScheduler>(Module, "_Scheduler");
            OptionsButton = Form.Ribbon.Items.OfType<BarButtonItem>().Distinct().Single(b => b.Caption == "Optionen");
        }

        internal MainForm Form { get; }
        public SchedulerModule Module { get; }
        internal DesktopScheduler Scheduler { get; }
        public BarButtonItem OptionsButton { get; }
        internal UCSchedulerOptions Options => (UCSchedulerOptions)OptionsButton.DropDownControl.Controls[0];

        /// <summary>Opens the popup by the ribbon button and shows the tab of the page (its text).</summary>
        internal T Open<T>(string page) where T : Control {
            if (!OptionsButton.DropDownControl.Visible) OptionsButton.PerformClick();
            Pump();
            var tabs = Get<DevExpress.XtraTab.XtraTabControl>(Options, "_TabOptionen");
            tabs.SelectedTabPage = tabs.TabPages.Single(p => p.Text == page);
            Pump();
            return tabs.SelectedTabPage.Controls.OfType<T>().Single();
        }

        /// <summary>Closes the popup by its button.</summary>
        public void Close() {
            Find<DevExpress.XtraEditors.SimpleButton>(Get<Control>(Options, "_BtnPanel"), "OK").PerformClick();
            Pump();
        }

        /// <summary>A row as it is stored in the calendar's cache now.</summary>
        internal static T Stored<T>(int oid) => new UnitOfWork(XpoDefault.DataLayer).GetObjectByKey<T>(oid, true);

        public void Dispose() {
            Form.Close();
            Form.Dispose();
            AccessConnection.CloseConnection();
            try { Directory.Delete(_Folder, true); } catch { }
        }

        public static T Get<T>(object owner, string field) {
            for (Type type = owner.GetType(); type != null; type = type.BaseType) {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
                if (info != null) return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        /// <summary>The control of the type and name inside the parent.</summary>
        public static T Find<T>(Control parent, string name) where T : Control {
            return parent.Controls.OfType<T>().FirstOrDefault(c => c.Name == name)
                ?? parent.Controls.Cast<Control>().Select(c => Find<T>(c, name)).FirstOrDefault(c => c != null);
        }

        /// <summary>Lets timers and posted calls of the window run.</summary>
        public static void Pump(int ms = 150) {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(5); }
        }

        /// <summary>Raises a protected mouse method (OnMouseDown, OnMouseWheel ...) of a control at the point, as the window system does.</summary>
        public static void Mouse(Control control, string method, Point at, int wheel = 0) {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(MouseEventArgs) }, null)
                           .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, wheel) });
        }
    }
}
