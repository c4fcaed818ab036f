/*
 * Tests the core layer against the process-wide data folder from DSConfiguration. It covers
 * connecting the store, first setup and login, roles, user settings and options, person validation
 * and undo, the message directors, and gapless number sequences. The folder is deleted before and
 * after each test and, where needed, recreated with an empty configuration file that connecting
 * requires. pFirstSetupAndLogin keeps the order the core needs: create the folder, connect, create
 * the admin practice, log in. Dispose disconnects and clears the SQLite pools before deleting, so
 * no open file blocks the delete.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using DevExpress.Data.Filtering;
using cyrivo.app.core;
using cyrivo.app.ds;
using cyrivo.fso;
using cyrivo.security;
using cyrivo.xpo;
using Xunit;
using static CyrivoTests.FirstPractice;

namespace CyrivoCore.Tests
{
    /// <summary>
    /// 012 cyrivo.core on the practice data file: the data folder (AlfaTest beside the library) is
    /// made and removed by each test; the managers are singletons, so one class runs them in turn.
    /// </summary>
    public class CoreTests : IDisposable
    {
        readonly Folder _DS = DSConfiguration.DSFolder;

        public CoreTests()
        {
            // Disconnecting before the delete means each test starts with no store connected and
            // no data folder.
            DataPortal.DisConnectDS();
            pDeleteDataFolder();
        }

        public void Dispose()
        {
            DataPortal.DisConnectDS();
            SQLiteConnection.ClearAllPools();
            pDeleteDataFolder();
        }

        void pDeleteDataFolder()
        {
            if (System.IO.Directory.Exists(_DS.FullPath)) System.IO.Directory.Delete(_DS.FullPath, true);
        }

        void pCreateDataFolder()
        {
            _DS.Create();
            // The empty configuration file makes the folder count as a data store. Without it
            // IsDSAvailable is false and ConnectToDS throws.
            _DS.File(DSConfiguration.DSConfigFileName).WriteText("");
        }

        /// <summary> A connected data store with its first practice, its administrator logged in. </summary>
        void pFirstSetupAndLogin()
        {
            pCreateDataFolder();
            DataPortal.ConnectToDS();
            // The practice is created with the profession name "Physiotherapie", and the owner is
            // later expected to report it as its ProfessionName.
            PrimeMinister.CreateAdminMandant(new CyrivoTests.FirstPractice("Physiotherapie"));
            UserMinister.Login(Benutzer, Passwort);
        }

        [Fact]
        public void DataStoreConnectsOnlyToAValidDataFolderAndDisconnects()
        {
            Assert.False(DataPortal.IsDSAvailable);
            Assert.Throws<DataPortalException>(() => DataPortal.ConnectToDS());

            pCreateDataFolder();
            Assert.True(DataPortal.IsDSAvailable);
            Assert.True(DataPortal.ConnectToDS());
            Assert.True(DataPortal.IsConnectedToDS);
            // Connecting creates Therapie.mdb in the data folder, and a second connect while
            // connected throws.
            Assert.True(System.IO.File.Exists(_DS.File("Therapie.mdb").FullPath));
            Assert.Throws<DataPortalException>(() => DataPortal.ConnectToDS());

            DataPortal.DisConnectDS();
            Assert.False(DataPortal.IsConnectedToDS);
        }

        [Fact]
        public void FirstSetupStoresPracticeUserAndAdministrator()
        {
            pFirstSetupAndLogin();

            Praxis praxis = Factory.XPO.FindObject<Praxis>(new BinaryOperator("OrganisationName", "Praxis Berger"));
            Assert.Equal("Hauptstraße 1, 1010 Wien", praxis.Anschrift.FullAdresse);
            Assert.Equal("Berger", praxis.Inhaber.Nachname);
            Assert.Equal(praxis.Oid, PrimeMinister.CurrentPraxis.Oid);
            Assert.Equal("Physiotherapie", UserMinister.Owner.ProfessionName);
            // After first setup exactly one user exists, and that user is the administrator.
            UserIdentity admin = Assert.Single(UserMinister.ListOfAllUsers());
            Assert.True(admin.IsAdministrator);
            Assert.Equal("Anna", admin.Person.Vorname);

            // A second admin practice is refused with this message.
            var ex = Assert.Throws<PrimeMinisterException>(() => PrimeMinister.CreateAdminMandant(new CyrivoTests.FirstPractice("Physiotherapie")));
            Assert.Equal("Admin bereits vorhanden!", ex.Message);
        }

        [Fact]
        public void LoginChecksThePasswordAndGrantsTheRoles()
        {
            pFirstSetupAndLogin();
            UserIdentity ui = UserMinister.CurrentUserIdentity;
            Assert.True(ui.IsAuthenticated);
            Assert.Equal(Benutzer, ui.Name);
            Assert.True(new[] { "Administrator", "Owner", "Office", "Accountancy" }.All(UserMinister.IsInRole));
            // The role check also accepts a "|"-joined string that contains a held role.
            Assert.True(UserMinister.IsInRole("Buchhaltung|Office"));
            Assert.Equal(new[] { "Administrator", "Owner", "Office", "Accountancy" }, UserMinister.ListOfAllRoles().Select(r => r.Name));
            // one stored role per user; the implied ones cannot be taken away
            Assert.Equal("Vorher die andere Berechtigung entfernen!", Assert.Throws<UserMinisterException>(() => ui.AddRole("Office")).Message);
            Assert.Throws<UserMinisterException>(() => ui.RemoveRole("Owner"));

            UserMinister.Logout();
            Assert.False(UserMinister.IsAuthenticated);
            // After logout no role is held.
            Assert.False(UserMinister.IsInRole("Office"));

            UserMinister.Login(Benutzer, "falsch");
            // A wrong password or an unknown user name leaves the user unauthenticated; neither
            // throws.
            Assert.False(UserMinister.IsAuthenticated);
            UserMinister.Login("niemand", Passwort);
            Assert.False(UserMinister.IsAuthenticated);
            UserMinister.Login(Benutzer, Passwort);
            Assert.True(UserMinister.IsAuthenticated);
        }

        /// <summary>
        /// An empty IOwner type, which the logged-in administrator is expected to accept through
        /// TypeIsInRole.
        /// </summary>
        class OwnerExtension : IOwner { }

        [Fact]
        public void UserFolderSettingsAndOptionsAreStored()
        {
            pFirstSetupAndLogin();
            UserIdentity ui = UserMinister.CurrentUserIdentity;

            Folder folder = UserConfiguration.User.UserFolder;
            Assert.True(folder.Exists);
            // The user folder is Benutzer/"name (guid)" inside the data folder.
            Assert.Equal(_DS.SubFolders("Benutzer").SubFolders(string.Format("{0} ({1})", Benutzer, ui.Guid)).FullPath, folder.FullPath);
            Assert.True(UserConfiguration.User.TypeIsInRole(typeof(OwnerExtension)));

            UserConfiguration.User.SetSettingByTopic("Kalender", "Spalten", new[] { "Datum", "Patient" });
            Assert.Equal(new[] { "Datum", "Patient" }, UserConfiguration.User.GetSettingByTopic("Kalender", "Spalten"));

            // options of the Anwender (option bags in its MetaDaten)
            Anwender anwender = UserMinister.CurrentAnwender;
            // The default Zahlungsfrist is 14. Setting it and a Mahntext marks the Anwender dirty
            // until Save.
            Assert.Equal(14, FinanzMinister.Finanz.GetZahlungsfrist(anwender));
            FinanzMinister.Finanz.SetZahlungsfrist(anwender, 21);
            FinanzMinister.Finanz.SetMahntext(anwender, 2, "Bitte zahlen Sie.");
            Assert.True(anwender.IsDirty);
            anwender.Save();
            Assert.False(anwender.IsDirty);

            // both stored: read back from the data file by a new identity and a new session
            UserMinister.Logout();
            // After logout the setting is read through a newly loaded identity, stored as its
            // values joined by "|".
            Assert.Equal("Datum|Patient", UserMinister.LoadIdentity(Benutzer).Repository.Configuration.GetSetting("Kalender", "Spalten", ""));
            // A new session loads the Anwender from the data file, so the options must have been
            // saved and not only held in memory.
            anwender = Factory.XPO.GetEOByKey<Anwender>(new CYRIVOSession(), anwender.Oid);
            Assert.Equal(21, FinanzMinister.Finanz.GetZahlungsfrist(anwender));
            Assert.Equal("Bitte zahlen Sie.", FinanzMinister.Finanz.GetMahntext(anwender, 2));
        }

        [Fact]
        public void PersonIsValidatedUndoneSavedAndFoundAgain()
        {
            pFirstSetupAndLogin();
            var session = new CYRIVOSession();
            Person p = NewPerson(session, "", "Eva");
            Assert.False(p.IsValid);
            // An empty Nachname fails with a required-value error; 51 characters and a tab fail
            // the same way.
            Assert.Contains(p.ErrorInfoList, e => e.Name == "Nachname" && e.ErrorText == "Ein Wert muss angegeben werden.");
            p.Nachname = new string('x', 51);
            Assert.False(p.IsValid);
            p.Nachname = "Huber\tMaier";
            Assert.False(p.IsValid);

            p.Nachname = "Huber";
            p.Nachname = "Maier";
            // Each assignment is one undo step: UnDo goes back to Huber, and ReDo goes forward to
            // Maier.
            Assert.True(p.UnDo());
            Assert.Equal("Huber", p.Nachname);
            Assert.True(p.ReDo());
            Assert.Equal("Maier", p.Nachname);
            Assert.True(p.IsValid);

            Adresse wohnung = p.WohnAdresse;
            wohnung.Strasse = "Gasse 2";
            wohnung.Post.PLZ = "8010";
            wohnung.Post.PostOrtName = "Graz";
            // Edits to the address through WohnAdresse mark the person dirty as well.
            Assert.True(p.IsDirty);
            p.Save();
            Assert.False(p.IsDirty);

            Person found = Factory.XPO.FindObject<Person>(new CYRIVOSession(), CriteriaOperator.And(new BinaryOperator("Nachname", "Maier"), new BinaryOperator("Vorname", "Eva")));
            // Loaded through a new session, the found person is a different object from p.
            Assert.NotEqual(p, found);
            Assert.Equal((int)Sex.Weiblich, found.Geschlecht);
            Assert.Equal("Gasse 2, 8010 Graz", found.WohnAdresse.FullAdresse);
            Assert.False(found.IsDirty);
            // FullName puts the surname in capitals before the first name.
            Assert.Equal("MAIER Eva", ((Person)Factory.XPO.GetEOByCtorXPO(new CtorXPO("Person", found.Oid))).FullName);
        }

        /// <summary>
        /// Subscribes to TerminMsg only under its own signation, and to SchliessenMsg, which it
        /// cancels once it has received a TerminMsg.
        /// </summary>
        class Listener : IAppMsgListener, IWWWMsgListener
        {
            readonly object _Signation;
            public int Received;
            public Listener(object signation) { _Signation = signation; }
            public Abonnements MsgSubscription
            {
                get
                {
                    var a = new Abonnements();
                    a.AddAbonnement(new Abonnement(_Signation, typeof(TerminMsg), new AppMsgForYou<TerminMsg>(m => Received++)));
                    a.AddAbonnement(new Abonnement(typeof(SchliessenMsg), new CYRIVOMsgForYou<SchliessenMsg>(m => m.Cancel = Received > 0)));
                    return a;
                }
            }
        }
        class TerminMsg : AppMsgBase
        {
            readonly int _Serie;
            public TerminMsg(int serie) { _Serie = serie; }
            /// <summary>
            /// The series number serves as the Signation that is matched against each listener's
            /// subscription.
            /// </summary>
            public override object Signation => _Serie;
        }
        class AndereMsg : AppMsgBase { }
        class SchliessenMsg : CYRIVOMsgCancelBase { }

        [Fact]
        public void MessageBusesDeliverByTypeAndSignationAndCollectCancels()
        {
            var serie7 = new Listener(7);
            var serie8 = new Listener(8);
            AppMsgDirektor.App.SubscribeThis(serie7);
            AppMsgDirektor.App.SubscribeThis(serie8);
            AppMsgDirektor.App.DistributeThisMsg(new TerminMsg(7));
            AppMsgDirektor.App.DistributeThisMsg(new AndereMsg());
            // TerminMsg(7) reaches only serie7, and AndereMsg has no subscriber.
            Assert.Equal((1, 0), (serie7.Received, serie8.Received));

            // any listener may cancel; none takes it back
            CYRIVOMsgDirektor.XPO.SubscribeThis(serie8);
            CYRIVOMsgDirektor.XPO.SubscribeThis(serie7);
            var schliessen = new SchliessenMsg();
            CYRIVOMsgDirektor.XPO.DistributeThisMsg(schliessen);
            // serie8 runs first and does not cancel, then serie7 cancels; the flag stays set.
            Assert.True(schliessen.Cancel);

            AppMsgDirektor.App.UnSubscribeThis(serie7);
            CYRIVOMsgDirektor.XPO.UnSubscribeThis(serie7);
            AppMsgDirektor.App.DistributeThisMsg(new TerminMsg(7));
            schliessen = new SchliessenMsg();
            CYRIVOMsgDirektor.XPO.DistributeThisMsg(schliessen);
            AppMsgDirektor.App.UnSubscribeThis(serie8);
            CYRIVOMsgDirektor.XPO.UnSubscribeThis(serie8);
            Assert.Equal(1, serie7.Received);
            // With serie7 unsubscribed, TerminMsg(7) reaches no one and no listener cancels.
            Assert.False(schliessen.Cancel);
        }

        [Fact]
        public void SequenceNumbersHaveNoGaps()
        {
            pFirstSetupAndLogin();
            // Each generator draws the next id, but only Accept keeps it, so a dropped id is
            // handed out again: 1 accepted, 2 dropped, 2 again.
            IDisposable pDraw(out long id, bool accept)
            {
                var gen = new SequenceGenerator<Praxis>(DevExpress.Xpo.XpoDefault.DataLayer);
                id = gen.GetNextId();
                if (accept) gen.Accept();
                return gen;
            }
            long first, dropped, next;
            using (pDraw(out first, true)) { }
            using (pDraw(out dropped, false)) { }
            using (pDraw(out next, true)) { }
            Assert.Equal((1L, 2L, 2L), (first, dropped, next));

            // booking numbers of the Anwender: each booked expense takes the next one
            Anwender anwender = UserMinister.CurrentAnwender;
            int?[] nummern = new int?[2];
            for (int i = 0; i < 2; i++)
            {
                EAAusgabe ausgabe = FinanzMinister.Finanz.NewAusgabe(anwender);
                ausgabe.Bezeichnung = "Material " + i;
                ausgabe.Betrag = 12.5m;
                ausgabe.BezahltdatumPlan = DateTime.Today;
                ausgabe.BringToBook();
                nummern[i] = ausgabe.BuchungNr;
            }
            // BringToBook gives each booked expense the next BuchungNr, here 1 then 2.
            Assert.Equal(new int?[] { 1, 2 }, nummern);
        }
    }
}
