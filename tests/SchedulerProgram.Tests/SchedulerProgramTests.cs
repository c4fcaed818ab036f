/*
 * Starts the scheduler program against a freshly written sample practice database and checks its
 * main window, the calendar session it sets up, the error texts of its connection step and the
 * reading of work times from the Access time table. Each test instance gets its own temporary
 * folder: the constructor points the static SQLite folder there and writes both databases before
 * any test body runs, and Dispose closes the shared Access connection before removing the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using drametro.helper;
using drametro.scheduler.desktop;
using SamplePractice;
using Xunit;

// The practice database, the local cache and the calendar session are process-wide: one test after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerProgram.Tests {
    /// <summary>
    /// Each test writes the sample practice database and its calendar's cache seed into a temporary folder.
    /// </summary>
    public class SchedulerProgramTests : IDisposable {
        /// <summary>
        /// A new GUID per instance keeps the folders of successive tests apart.
        /// </summary>
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "drametro-" + Guid.NewGuid().ToString("N"));
        readonly string _Mdb;

        public SchedulerProgramTests() {
            _Mdb = Path.Combine(_Folder, "Praxis.mdb");
            // DBFolder is static, so it must be set before SampleData.Create and before the
            // program opens its cache; each test overwrites it with its own folder.
            drametro.scheduler.SQLiteConnection.DBFolder = Path.Combine(_Folder, "drametro");
            SampleData.Create(_Mdb, drametro.scheduler.SQLiteConnection.DBFolder);
        }

        public void Dispose() {
            // Closed first so the database file is no longer held open when the folder is deleted;
            // any error from the deletion is ignored and does not fail the test.
            AccessConnection.CloseConnection();
            try { Directory.Delete(_Folder, true); } catch { }
        }

        /// <summary>A module the navigator can show, to follow MsgActivateThisModule.</summary>
        public class ProbeModule : BaseModule { }

        [Fact]
        public void Main_OnSampleDatabase_OpensMainFormWithNavigator_AndActivatesModulesOnMessage() {
            var seen = new List<string>();
            // Program.Main blocks in its message loop until the main form closes, so the checks
            // run from a WinForms timer tick on that loop, and the timer is started before Main is
            // called.
            using (var timer = new Timer { Interval = 300 }) {
                timer.Tick += (s, e) => {
                    // Stopped at once so the body runs a single time.
                    timer.Stop();
                    MainForm form = Application.OpenForms.OfType<MainForm>().Single();
                    NavBarControl navBar = form.Controls.OfType<NavBarControl>().Single();
                    seen.Add($"{form.Text}, {form.Visible}, {navBar.Visible}, {string.Join("/", navBar.Groups.Select(g => g.Caption))}");
                    // the calendar session of therapist 2 and the cache seed behind it
                    seen.Add($"{LCSession.CurrentSession.CalendarUser.GetType().Name}: {string.Join(", ", LCDBMinister.LCResources.LCTherapistResources.Select(r => r.Name))}");

                    NavBarItemLink link = form.AddModuleLink("Probe", typeof(ProbeModule));
                    MsgDirector.Msg.Distribute(new MsgActivateThisModule(typeof(ProbeModule)));
                    seen.Add($"{form.ModulesNavigator.CurrentModule?.GetType().Name} {navBar.SelectedLink == link} {form.ModulesNavigator.CurrentModule?.Visible}");
                    // Closing the form ends Main's message loop; without it Main would not return
                    // and the test would hang.
                    form.Close();
                };
                timer.Start();
                // The arguments are the database path, its password and the therapist number; 0 is
                // what Main returns after a normal close.
                Assert.Equal(0, Program.Main(new[] { _Mdb, "geheim", "2" }));
            }
            // Three entries, one per Add in the tick, in the order they were made.
            Assert.Equal(new[] { "Online Kalender, True, True, Ansichten", "LCTherapistUser: Berger, Huber", "ProbeModule True True" }, seen);
        }

        [Fact]
        public void EstablishConnections_WrongTherapistNumberOrPasswordOrMissingDatabase_GiveTheirMessage() {
            // EstablishConnections returns null on success and otherwise the text for the user; a
            // non-numeric and a negative number both give the invalid-number text with the raw
            // argument.
            Assert.Equal("Ungültige Therapeuten-Nummer: x", Program.EstablishConnections(new[] { _Mdb, "geheim", "x" }));
            Assert.Equal("Ungültige Therapeuten-Nummer: -1", Program.EstablishConnections(new[] { _Mdb, "geheim", "-1" }));

            string missing = Path.Combine(_Folder, "fehlt.mdb");
            // The underlying exception message follows a line break, here with the full path of
            // the missing file.
            Assert.Equal("Der Online Kalender konnte nicht gestartet werden:\r\nCould not find file '" + missing + "'.",
                         Program.EstablishConnections(new[] { missing, "geheim", "1" }));
            // A failed open leaves no empty database file behind.
            Assert.False(File.Exists(missing));

            AccessConnection.CloseConnection();   // as at a new start
            Assert.Equal("Der Online Kalender konnte nicht gestartet werden:\r\nNot a valid password.",
                         Program.EstablishConnections(new[] { _Mdb, "falsch", "1" }));
        }

        [Fact]
        public void AccessWorkTimes_AreReadFromTheSampleTimeTable_MondayToFriday() {
            AccessConnection.ConnectAndOpenDataBase(_Mdb, "geheim");
            using (IDbCommand cmd = AccessConnection.DbConnection.CreateCommand()) {
                cmd.CommandText = "SELECT z.ZeitplanID, z.Bezeichnung FROM Zeitpläne AS z WHERE z.ZeitplanID = 2";
                using (IDataReader reader = cmd.ExecuteReader()) {
                    // Read moves onto the row with ZeitplanID 2 before the model reads its
                    // columns.
                    reader.Read();
                    var model = new AccessSchedulerMigrator.AccessWorkTimeModel(reader);
                    Assert.Equal("Vormittags", model.Description);
                    // The model enumerates one entry per working day, start and end printed as
                    // hh:mm:ss.
                    Assert.Equal(new[] { "Monday 08:00:00-13:00:00", "Tuesday 08:00:00-13:00:00", "Wednesday 08:00:00-13:00:00", "Thursday 08:00:00-13:00:00", "Friday 08:00:00-13:00:00" },
                                 model.Select(w => $"{w.Day} {w.Start}-{w.End}"));
                }
            }
        }
    }
}
