using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cyrivo.app.core;
using cyrivo.app.ds;
using cyrivo.fso;
using cyrivo.security;
using cyrivo.xpo;
using CyrivoTests;
using Xunit;
using static WinFormsTests.Ui;

// The data store, the user and the message director are process-wide too: the linked Ui.cs runs one test at a time.

namespace Cyrivo.Tests
{
    /// <summary>
    /// A fresh data store (the data folder AlfaTest beside the libraries) for each test; helpers to drive the real
    /// forms through their message loop.
    /// </summary>
    public abstract class Store : IDisposable
    {
        public const string Benutzer = FirstPractice.Benutzer, Passwort = FirstPractice.Passwort;
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        protected Store()
        {
            DataPortal.DisConnectDS();
            pDeleteDataFolder();
            // the user settings singleton keeps the first user's folder and settings: a new store, a new user
            foreach (string field in new[] { "_UserFolder", "_OwnerFolder", "_XMLConfigurationUser" })
                typeof(UserConfiguration).GetField(field, Any).SetValue(UserConfiguration.User, null);
            DSConfiguration.DSFolder.Create();
            DSConfiguration.DSFolder.File(DSConfiguration.DSConfigFileName).WriteText("");
        }

        readonly System.Collections.Generic.List<Timer> _Timers = new System.Collections.Generic.List<Timer>();

        public virtual void Dispose()
        {
            _Timers.ForEach(t => t.Dispose());
            // closed, so the main window leaves the message director and drops its librarian
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
                form.Dispose();
            }
            DataPortal.DisConnectDS();
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            pDeleteDataFolder();
        }

        static void pDeleteDataFolder()
        {
            if (System.IO.Directory.Exists(DSConfiguration.DSFolder.FullPath)) System.IO.Directory.Delete(DSConfiguration.DSFolder.FullPath, true);
        }

        /// <summary> The first practice with its administrator (profession without a trade: the program's own), logged in. </summary>
        protected static void FirstSetupAndLogin()
        {
            DataPortal.ConnectToDS();
            PrimeMinister.CreateAdminMandant(new FirstPractice(ProfessionBase.NonProfessionName));
            UserMinister.Login(Benutzer, Passwort);
        }

        /// <summary> A person; saved when a session is given. </summary>
        protected static Person NewPerson(CYRIVOSession session, string nachname, string vorname)
        {
            Person p = FirstPractice.NewPerson(session, nachname, vorname);
            if (session != null) p.Save();
            return p;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary> Calls a protected method of the control, as its input would. </summary>
        protected static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, Any).Invoke(control, new object[] { e });
        }

        /// <summary> Once a visible T (that matches) is open, a modal dialog too, runs the step on it from the message loop. </summary>
        protected Timer When<T>(Action<T> step, Func<T, bool> match = null) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            _Timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null) return;
                timer.Dispose();
                step(form);
            };
            timer.Start();
            return timer;
        }
    }
}
