using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraWizard;
using drametro.scheduler;
using drametro.scheduler.desktop;
using SamplePractice;
using Xunit;
using ServerStandIn = MaintenanceServerStandIn.MaintenanceServer;

// The practice database, the calendar database and the calendar session are process-wide: one test after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerWizard.Tests {
    /// <summary>
    /// Each test writes the sample practice as it was before its online calendar into a temporary folder and starts
    /// the maintenance server stand-in on a free loopback port. The program runs in the test process as in its own,
    /// the wizard driven one step per timer tick.
    /// </summary>
    public class SchedulerWizardTests : IDisposable {
        /// <summary>
        /// The calendar password holds braces and a backslash and differs from the user password;
        /// the first test checks that equal passwords are refused.
        /// </summary>
        const string USER_PWD = "Geheim-Passwort-2024";
        const string CALENDAR_PWD = @"Kalender{Geheim}\77";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string _Folder = Path.Combine(Path.GetTempPath(), "drametro-" + Guid.NewGuid().ToString("N"));
        readonly string _Mdb;
        readonly ServerStandIn _Server;
        /// <summary>
        /// Set by pPrintFromPreview while the preview is open, read by later steps and asserts.
        /// </summary>
        string _PrintCode, _PrintedText;

        public SchedulerWizardTests() {
            _Mdb = Path.Combine(_Folder, "Praxis.mdb");
            SampleData.CreateBeforeCalendar(_Mdb);
            // Calendar databases and caches go under the temporary folder, so Dispose deletes them
            // with the practice file.
            drametro.scheduler.SQLiteConnection.DBFolder = Path.Combine(_Folder, "drametro");
            pNewProcess();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _Server = new ServerStandIn(port);
            drametro.scheduler.desktop.MaintenanceServer.Address = _Server.Address;
        }

        public void Dispose() {
            // The Access connection closes first so the file is not held open during the delete; a
            // failing delete is ignored so cleanup cannot fail the test.
            AccessConnection.CloseConnection();
            _Server.Dispose();
            try { Directory.Delete(_Folder, true); } catch { }
        }

        [Fact]
        public void Admin_CreatesCalendarWithMigration_AndTheProgramStartsIntoIt() {
            var seen = new List<string>();
            // Runs as therapist 1 and expects exit code 0; the list of observations is compared
            // once the program has ended.
            Assert.Equal(0, pRunProgram(1,
                () => pNext("_PageWelcome"),
                () => { pFillUser("ABerger"); return pNext("_PageNewUser"); },
                () => {
                    pSet("_TextCalendarName", "PraxisBerger");
                    pSet("_TextCalendarPwd", USER_PWD);
                    pSet("_TextCalendarPwd2", USER_PWD);
                    // Next must stay disabled while calendar and user password are equal; the
                    // distinct calendar password then enables it.
                    seen.Add("Kalenderpasswort = Benutzerpasswort, Weiter: " + pButton("Weiter >").Enabled);
                    pSet("_TextCalendarPwd", CALENDAR_PWD);
                    pSet("_TextCalendarPwd2", CALENDAR_PWD);
                    return pNext("_PageNewCalendar");
                },
                () => { pFind<CheckEdit>("_CheckDSGVO").Checked = true; return pNext("_PageDSGVO"); },
                () => {
                    seen.Add(pFind<LabelControl>("_LabelAppmtCountCaption").Text);
                    pFind<RadioGroup>("_CheckMigrateAppmts").SelectedIndex = 0;
                    return pNext("_PageMigrateData");
                },
                () => pClick("_BtnPushExecute"),
                () => pClick("_BtnPrintCrededials"),
                pPrintFromPreview,
                () => {
                    SimpleButton execute = pFind<SimpleButton>("_BtnExecute");
                    pFind<CheckEdit>("_CheckZeroKnowledge").Checked = true;
                    // Changing only the first character of the printed code must keep creation
                    // disabled; the real code enables it.
                    pSet("_TextPrintCode", "x" + _PrintCode.Substring(1));
                    seen.Add("falscher Druck-Code, Kalender erstellen: " + execute.Enabled);
                    pSet("_TextPrintCode", _PrintCode);
                    return pClick("_BtnExecute");
                },
                () => { seen.Add(pPage()); pSeedCache(1); pButton("Fertig").PerformClick(); return true; },
                () => pCloseMainForm(seen)));

            Assert.Equal(new[] {
                "Kalenderpasswort = Benutzerpasswort, Weiter: False",
                "Anzahl übernehmbarer Termine:   <color=#2C51A0><b>3</b></color>",
                "falscher Druck-Code, Kalender erstellen: False",
                "_PageComplete",
                "Online Kalender: LCTherapistUser" }, seen);
            Assert.Contains("Kalenderpasswort\t" + CALENDAR_PWD, _PrintedText);
            // the Access rows: the user, the calendar with its admin, the new guids of therapist, rooms and patients
            Assert.Equal(new[] { "ABerger -1" }, pQuery(_Mdb, "SELECT drametro_user_name, migrationState FROM Therapeuten_drametro_user"));
            // The calendar row joined with its user row: therapist 1 with role 0.
            Assert.Equal(new[] { "PraxisBerger 1 0" }, pQuery(_Mdb, "SELECT display_name, ThpNr, role FROM online_calendar JOIN online_calendar_user USING (db_guid)"));
            string calendar = pCalendarDatabase();
            // Each Access guid must reappear with its name in a calendar row whose revision has
            // status 0; both sides are sorted the same way so the lists line up row by row.
            Assert.Equal(pQuery(_Mdb, "SELECT [Guid], 'Berger' FROM Therapeuten WHERE [Guid] IS NOT NULL"),
                         pQuery(calendar, "SELECT guid, lastname FROM therapist JOIN revision ON id = revision_id WHERE status = 0"));
            Assert.Equal(pQuery(_Mdb, "SELECT [Guid], Bezeichnung FROM Räume WHERE [Guid] IS NOT NULL ORDER BY Bezeichnung"),
                         pQuery(calendar, "SELECT guid, display_name FROM room JOIN revision ON id = revision_id WHERE status = 0 ORDER BY display_name"));
            Assert.Equal(pQuery(_Mdb, "SELECT PersonGuid, NN FROM Patienten WHERE PersonGuid IS NOT NULL ORDER BY NN"),
                         pQuery(calendar, "SELECT natural_person_guid, lastname FROM patient JOIN revision ON id = revision_id WHERE status = 0 ORDER BY lastname"));
            // Only two patients got a PersonGuid, so not every patient of the practice is
            // migrated.
            Assert.Equal(2, pQuery(_Mdb, "SELECT EDVNr FROM Patienten WHERE PersonGuid IS NOT NULL").Count);
            // time tables: the therapist's and each room's, with their work times
            Assert.Equal(new[] { "Ganztags 9", "Ganztags 9", "Vormittags 5" },
                         pQuery(calendar, "SELECT display_name, (SELECT count(*) FROM worktime WHERE worktime_model_id = m.id) FROM worktime_model m ORDER BY display_name"));
            // Three patient appointments, the count the migration page showed.
            Assert.Equal(new[] { "3" }, pQuery(calendar, "SELECT count(*) FROM appointment JOIN revision ON id = revision_id WHERE status = 0 AND patient_guid IS NOT NULL"));
        }

        [Fact]
        public void Therapist_JoinsWithEntryCode_AfterATakenNameIsRefused() {
            // The calendar is built without the wizard, so only the joining therapist's run goes
            // through the windows.
            string calendarGuid = pCreateCalendarAsAdmin();
            var seen = new List<string>();
            string entryCode = null;
            Assert.Equal(0, pRunProgram(2,
                () => pNext("_PageWelcome"),
                () => {
                    // A taken name is tried first: Weiter keeps the wizard on the new-user page
                    // with the not-unique message, then a free name goes through.
                    pFillUser("ABerger");
                    pButton("Weiter >").PerformClick();
                    seen.Add(pPage() + ": " + pFind<LabelControl>("_LabelErrorInfoNewUser").Text);
                    pFillUser("BHuber");
                    return pNext("_PageNewUser");
                },
                () => { seen.Add(pFind<LabelControl>("_LabelCalendarJoinInfo").Text); return pNext("_PageJoinCalendar"); },
                () => { pFind<CheckEdit>("_CheckDSGVO").Checked = true; return pNext("_PageDSGVO"); },
                () => { pFind<RadioGroup>("_CheckMigrateAppmts").SelectedIndex = 0; return pNext("_PageMigrateData"); },
                () => pClick("_BtnPushExecute"),
                () => pClick("_BtnPrintCrededials"),
                pPrintFromPreview,
                () => { pSet("_TextPrintCode", _PrintCode); return pClick("_BtnExecute"); },
                () => {
                    // The entry code is the bold part of the joining label.
                    entryCode = Regex.Match(pFind<LabelControl>("_LabelJoiningCode").Text, "<b>(.*)</b>").Groups[1].Value;
                    seen.Add(pPage());
                    pSeedCache(2);
                    pButton("Fertig").PerformClick();
                    return true;
                },
                () => pCloseMainForm(seen)));

            Assert.Equal(new[] {
                "_PageNewUser: " + MaintenanceExecutorBase.NOT_UNIQUE_NAME,
                "Der Kalender dieser Praxis heißt <b>PraxisBerger</b>, sein Administrator ist <b>ABerger</b>.\r\nNach der Einrichtung erhältst du einen Teilnahme-Code für den Administrator.",
                "_PageComplete",
                "Online Kalender: LCTherapistUser" }, seen);
            // Calendar guid, role 1 and an empty request code, which pQuery turns into an empty
            // string after the last blank.
            Assert.Equal(new[] { calendarGuid + " 1 " }, pQuery(_Mdb, "SELECT db_guid, role, request_code FROM online_calendar_user WHERE ThpNr = 2"));
            // the code was valid for this one join
            Assert.False(new AccessMaintenanceExecutor(new AccessUser(2)).ValidateCalendarEntryCode(entryCode).isValid);

            string calendar = pCalendarDatabase();
            // Maps each last name to its split row; splitting on blanks needs names without
            // blanks, and ToDictionary throws on a repeated name.
            Dictionary<string, string[]> therapists = pQuery(calendar, "SELECT lastname, guid, user_guid FROM therapist JOIN revision ON id = revision_id WHERE status = 0")
                .Select(row => row.Split(' ')).ToDictionary(row => row[0]);
            Assert.Equal(new[] { "Berger", "Huber" }, therapists.Keys.OrderBy(name => name));
            // write permissions both ways
            Assert.Equal(new[] { $"{therapists["Berger"][1]} {therapists["Huber"][2]} 3", $"{therapists["Huber"][1]} {therapists["Berger"][2]} 3" }.OrderBy(p => p),
                         pQuery(calendar, "SELECT granted_by_therapist_guid, granted_to_user_guid, permission_type FROM permission JOIN revision ON id = revision_id WHERE status = 0").OrderBy(p => p));
            // Huber's appointments: the patient appointment with its new patient, the note without
            Assert.Equal(new[] { "Knie links 1", "Teambesprechung 0" },
                         pQuery(calendar, "SELECT description, patient_guid IS NOT NULL FROM appointment JOIN revision ON id = revision_id WHERE status = 0 AND therapist_guid = "
                                        + "(SELECT guid FROM therapist JOIN revision ON id = revision_id WHERE status = 0 AND lastname = 'Huber') ORDER BY start_date"));
            // This query reads patient rows of any revision status.
            Assert.Contains("Gruber", pQuery(calendar, "SELECT lastname FROM patient"));
        }

        [Fact]
        public void MigrationError_IsRolledBackAndReported() {
            // pQuery also runs statements that return no rows; its list is then empty.
            pQuery(_Mdb, "DELETE FROM ZeitplanEinträge WHERE ZeitplanID = 2");
            pQuery(_Mdb, "DELETE FROM Zeitpläne WHERE ZeitplanID = 2");
            AccessUser admin = pAdminWithCalendar();

            // Raum 2's time table is gone: the migration stops there
            Assert.ThrowsAny<Exception>(() => AccessSchedulerMigrator.GetMigrator(admin).MigrateDataToOnlineScheduler(CalendarUserRole.Admin, true));
            // No room row of any revision remains, so rooms written before the failure were
            // undone.
            Assert.Empty(pQuery(pCalendarDatabase(), "SELECT revision_id FROM room"));
        }

        [Fact]
        public void MigrationErrorAfterThePatients_LeavesNoPatientGuidInAccess() {
            pQuery(_Mdb, "INSERT INTO Termine SELECT 6, 1, NULL, NULL, StartDatum, NULL, 'ohne Ende', 1, 0 FROM Termine WHERE TerminID = 1");
            AccessUser admin = pAdminWithCalendar();

            // a note without an end stops the migration after the patients: they go back on the server and in Access
            Assert.ThrowsAny<Exception>(() => AccessSchedulerMigrator.GetMigrator(admin).MigrateDataToOnlineScheduler(CalendarUserRole.Admin, true));
            Assert.Empty(pQuery(pCalendarDatabase(), "SELECT revision_id FROM patient"));
            Assert.Empty(pQuery(_Mdb, "SELECT EDVNr FROM Patienten WHERE PersonGuid IS NOT NULL"));
        }

        /// <summary>The admin's user and calendar on the server and in the Access rows, not yet migrated.</summary>
        AccessUser pAdminWithCalendar() {
            AccessConnection.ConnectAndOpenDataBase(_Mdb, "geheim");
            var admin = new AccessUser(1);
            var executor = new AccessMaintenanceExecutor(admin);
            executor.CreateUser("ABerger", USER_PWD);
            executor.CreateCalendarWithAdminUser("PraxisBerger", CALENDAR_PWD);
            return admin;
        }

        /// <summary>The admin's calendar as the wizard leaves it (server, Access rows, migration), without the wizard.</summary>
        string pCreateCalendarAsAdmin() {
            // pNewProcess afterwards clears what this run left, so the joining run starts like a
            // fresh process.
            AccessUser admin = pAdminWithCalendar();
            AccessSchedulerMigrator.GetMigrator(admin).MigrateDataToOnlineScheduler(CalendarUserRole.Admin, true);
            admin.SetMigrationState(MigrationState.Migrated);
            pNewProcess();
            return admin.CalendarUsers[0].DBGuid.ToString();
        }

        /// <summary>The program serves one user per process: the migrator and the calendar database are the process's.</summary>
        static void pNewProcess() {
            // GetField returns null if this private static field is renamed, and SetValue then
            // throws.
            typeof(AccessSchedulerMigrator).GetField("_AccessSchedulerMigrator", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            drametro.scheduler.SQLiteConnection.DBName = null;
        }

        /// <summary>
        /// Program.Main for the therapist; each timer tick runs the next step on the open windows (a step returning
        /// false runs again). A failed step, or a minute gone by, closes every window and fails the test.
        /// </summary>
        int pRunProgram(int therapistNr, params Func<bool>[] steps) {
            Exception failure = null;
            int next = 0;
            // One minute for the whole run, not per step.
            DateTime deadline = DateTime.Now.AddMinutes(1);
            // A Windows Forms timer ticks on the thread of the message loop Program.Main runs, so
            // steps touch controls on the UI thread.
            using (var timer = new Timer { Interval = 100 }) {
                timer.Tick += (s, e) => {
                    // After a failure every open window is closed on each tick until Program.Main
                    // returns; the failure is thrown afterwards.
                    if (failure == null && DateTime.Now > deadline) failure = new TimeoutException("step " + next);
                    if (failure != null) {
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close();
                        return;
                    }
                    if (next >= steps.Length) return;
                    // next moves on before the step runs, so a tick arriving while a step is still
                    // inside a window's loop goes on with the following step. A step returning
                    // false sets next back, e.g. step 4 turns next from 5 back to 4 and runs again
                    // next tick.
                    int step = next++;
                    try {
                        if (!steps[step]()) next = step;
                    } catch (Exception ex) {
                        failure = ex;
                    }
                };
                timer.Start();
                int result = Program.Main(new[] { _Mdb, "geheim", therapistNr.ToString() });
                // Rethrows the captured failure with its original stack trace.
                if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
                // Every step must have run, or the program ended early.
                Assert.Equal(steps.Length, next);
                return result;
            }
        }

        /// <summary>
        /// Single throws when no wizard or several are open, failing the step.
        /// </summary>
        static FRMWizardInitializeCalendar pWizard => Application.OpenForms.OfType<FRMWizardInitializeCalendar>().Single();

        /// <summary>
        /// Searches all nested controls by name and needs exactly one match.
        /// </summary>
        static T pFind<T>(string name) where T : Control => (T)pWizard.Controls.Find(name, true).Single();

        static void pSet(string textEdit, string text) => pFind<TextEdit>(textEdit).Text = text;

        static string pPage() => pFind<WizardControl>("_WizardNewCalendar").SelectedPage.Name;

        /// <summary>
        /// Wizard buttons are matched by caption, so the German texts must match the wizard's.
        /// </summary>
        static WizardButton pButton(string text) => pAll(pFind<WizardControl>("_WizardNewCalendar")).OfType<WizardButton>().Single(b => b.Text == text);

        /// <summary>
        /// Depth-first: each control, then all its descendants.
        /// </summary>
        static IEnumerable<Control> pAll(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(pAll(c)));

        /// <summary>
        /// Checks the page first, so a step on the wrong page fails instead of clicking on.
        /// </summary>
        static bool pNext(string page) {
            Assert.Equal(page, pPage());
            pButton("Weiter >").PerformClick();
            return true;
        }

        /// <summary>Clicks after the step: a window the click opens runs its own steps.</summary>
        static bool pClick(string button) {
            // BeginInvoke queues the click until the tick handler has returned, so a modal window
            // it opens does not block this step, and later ticks drive that window.
            SimpleButton simpleButton = pFind<SimpleButton>(button);
            simpleButton.BeginInvoke((Action)simpleButton.PerformClick);
            return true;
        }

        static void pFillUser(string name) {
            pSet("_TextUserName", name);
            pSet("_TextUserPwd", USER_PWD);
            pSet("_TextUserPwd2", USER_PWD);
        }

        /// <summary>Runs while the print preview is open: reads the print code from the document and prints it.</summary>
        bool pPrintFromPreview() {
            PrintPreviewFormEx preview = Application.OpenForms.OfType<PrintPreviewFormEx>().Single();
            _PrintedText = preview.Controls.OfType<RichTextBox>().Single().Text;
            // Takes the word characters after the label; with no match the code is an empty
            // string.
            _PrintCode = Regex.Match(_PrintedText, @"Druck-Code: (\w+)").Groups[1].Value;
            preview.Controls.OfType<Button>().Single(b => b.Text == "Drucken").PerformClick();
            return true;
        }

        /// <summary>
        /// Puts the therapist of the new calendar user into the calendar's local cache, as the calendar sync (not in
        /// the tree) would before the program starts into the calendar.
        /// </summary>
        void pSeedCache(int thpNr) {
            // The row holds calendar guid, user guid and therapist guid; the cache file is named
            // by the calendar guid in N format with .lc.
            string[] row = pQuery(_Mdb, "SELECT c.db_guid, c.user_guid, t.Guid FROM online_calendar_user c JOIN Therapeuten t USING (ThpNr) WHERE ThpNr = " + thpNr).Single().Split(' ');
            Directory.CreateDirectory(drametro.scheduler.SQLiteConnection.DBFolder);
            string cache = Path.Combine(drametro.scheduler.SQLiteConnection.DBFolder, new Guid(row[0]).ToString("N") + ".lc");
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + cache)) {
                connection.Open();
                using (var command = new System.Data.SQLite.SQLiteCommand(
                    "CREATE TABLE IF NOT EXISTS [LCTherapist] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [Guid] UNIQUEIDENTIFIER, [UserGuid] UNIQUEIDENTIFIER, [MemberId] INT, [FirstName] NVARCHAR(100), [LastName] NVARCHAR(100), [Phone] NVARCHAR(100), [Email] NVARCHAR(100), [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);" +
                    "CREATE TABLE IF NOT EXISTS [LCResource] ([OID] INTEGER PRIMARY KEY AUTOINCREMENT, [FK_LCResourceObj] INT, [Guid] UNIQUEIDENTIFIER, [ResourceType] INT, [Aktiv] BIT, [DefaultLCResource] INT, [DefaultResourceGuid] UNIQUEIDENTIFIER, [DefaultAppointmentType] INT, [DefaultAppointmentDuration] INT, [Color] INT, [AllowDoubleOccupancy] BIT, [OptimisticLockField] INT, [GCRecord] INT, [ObjectType] TEXT);" +
                    "INSERT INTO LCTherapist (Guid, UserGuid, MemberId, LastName, OptimisticLockField, ObjectType) VALUES (@guid, @user, @nr, 'Therapeut', 0, 'drametro.scheduler.desktop.LCTherapist');" +
                    "INSERT INTO LCResource (FK_LCResourceObj, Guid, ResourceType, Aktiv, DefaultAppointmentType, DefaultAppointmentDuration, Color, AllowDoubleOccupancy, OptimisticLockField, ObjectType) VALUES (last_insert_rowid(), @guid, 0, 1, 5, 50, -16777011, 0, 0, 'drametro.scheduler.desktop.LCResource');", connection)) {
                    // Guids are stored lowercased; the resource row links to the therapist through
                    // last_insert_rowid, the therapist row inserted just before in the same batch.
                    command.Parameters.AddWithValue("@guid", row[2].ToLowerInvariant());
                    command.Parameters.AddWithValue("@user", row[1].ToLowerInvariant());
                    command.Parameters.AddWithValue("@nr", thpNr);
                    command.ExecuteNonQuery();
                }
            }
        }

        static bool pCloseMainForm(List<string> seen) {
            // Records the window title and the type name of the session's calendar user.
            MainForm form = Application.OpenForms.OfType<MainForm>().SingleOrDefault();
            if (form == null) return false;
            seen.Add(form.Text + ": " + LCSession.CurrentSession.CalendarUser.GetType().Name);
            form.Close();
            return true;
        }

        string pCalendarDatabase() {
            // Single needs exactly one calendar row; the file is named by the calendar guid in N
            // format, without extension.
            return Path.Combine(drametro.scheduler.SQLiteConnection.DBFolder, new Guid(pQuery(_Mdb, "SELECT db_guid FROM online_calendar").Single()).ToString("N"));
        }

        /// <summary>The rows of the SQLite file, each row's values joined by blanks.</summary>
        static List<string> pQuery(string file, string sql) {
            var rows = new List<string>();
            // FailIfMissing makes a wrong path throw instead of creating an empty database;
            // Convert.ToString turns DBNull into an empty string.
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + file + ";FailIfMissing=True")) {
                connection.Open();
                using (var command = new System.Data.SQLite.SQLiteCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        rows.Add(string.Join(" ", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
            }
            return rows;
        }
    }
}
