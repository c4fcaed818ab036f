using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using drametro.scheduler.desktop;
using SamplePractice;

namespace SchedulerTests {
    /// <summary>
    /// The scheduler program as it starts on the sample practice (therapist 1, the admin), its main window shown with the
    /// calendar module; the fixtures of the scheduler's UI test projects build on it (this file is linked into each).
    /// </summary>
    public abstract class SampleProgramFixture : IDisposable {
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "drametro-" + Guid.NewGuid().ToString("N"));

        protected SampleProgramFixture(Size size) {
            UseCulture();
            string mdb = Path.Combine(_Folder, "Praxis.mdb");
            drametro.scheduler.SQLiteConnection.DBFolder = Path.Combine(_Folder, "drametro");
            SampleData.Create(mdb, drametro.scheduler.SQLiteConnection.DBFolder);
            string error = Program.EstablishConnections(new[] { mdb, "geheim", "1" });
            if (error != null) throw new InvalidOperationException(error);
            Form = new MainForm { StartPosition = FormStartPosition.Manual, Location = Point.Empty, Size = size };
            Form.Show();
            Pump();
        }

        internal MainForm Form { get; }

        /// <summary>Monday of this week: the sample appointments lie on Monday to Friday.</summary>
        public DateTime Monday => DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

        public void Dispose() {
            Form.Close();
            Form.Dispose();
            AccessConnection.CloseConnection();
            try { Directory.Delete(_Folder, true); } catch { }
        }

        /// <summary>Austrian German, as the practice runs (on the thread at hand and on new ones).</summary>
        public static void UseCulture() {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-AT");
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture;
        }

        /// <summary>A private field of the owner, declared by its type or a base type.</summary>
        public static T Get<T>(object owner, string field) {
            for (Type type = owner.GetType(); type != null; type = type.BaseType) {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
                if (info != null) return (T)info.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        public static object Call(object owner, string method, params object[] args) {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>Lets timers and posted calls of the window run.</summary>
        public static void Pump(int ms = 150) {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(5); }
        }

        /// <summary>Raises a protected On... method of a control, as the window system does.</summary>
        public static void Raise(Control control, string method, EventArgs e) {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>Raises a protected mouse method (OnMouseDown, OnMouseWheel ...) of a control at the point.</summary>
        public static void Mouse(Control control, string method, Point at, MouseButtons button = MouseButtons.Left, int wheel = 0) {
            Raise(control, method, new MouseEventArgs(button, 1, at.X, at.Y, wheel));
        }
    }
}
