/*
 * Runs Program.Main end to end on the test store. When<T> registers a handler that fills each
 * dialog of type T as it appears in the message loop, and the handlers record what they see in a
 * list. The test compares that list once Main returns. One test walks through first setup, a
 * refused and a correct login, and the main window until Beenden; the other cancels at the login.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using cyrivo.app;
using cyrivo.app.core;
using cyrivo.app.ds;
using cyrivo.security;
using cyrivo.winform;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using Xunit;

namespace Cyrivo.Tests
{
    /// <summary> The program's start (Program.Main) on the data folder, its dialogs filled from the message loop. </summary>
    public class StartTests : Store
    {
        /// <summary>
        /// Fills in Store's Benutzer and the given password, then clicks OK.
        /// </summary>
        static void pLogIn(LoginForm login, string password)
        {
            Find<TextEdit>(login, "UsernameTextBox").Text = Benutzer;
            Find<TextEdit>(login, "PasswordTextBox").Text = password;
            Find<SimpleButton>(login, "OK").PerformClick();
        }

        [Fact]
        public void Main_OnAnEmptyStore_SetsUpThePractice_RefusesAWrongPassword_OpensTheMainWindowUntilBeenden()
        {
            var seen = new List<string>();
            When<FirstSetupForm>(setup =>
            {
                seen.Add(setup.Text + ", OK " + Find<SimpleButton>(setup, "_OK").Enabled);
                foreach (var field in new[] { ("UserName", Benutzer), ("PassWord", Passwort), ("Vorname", "Anna"), ("Nachname", "Berger"),
                    ("OrganisationName", "Praxis Berger"), ("OrganisationSitz", "Wien"), ("Strasse", "Hauptstraße 1"), ("PLZ", "1010"), ("PostOrtName", "Wien") })
                    Find<TextEdit>(setup, field.Item1).Text = field.Item2;
                Find<ComboBox>(setup, "Geschlecht").SelectedIndex = 0;
                // OK stays disabled after all text fields and the gender are set, because no
                // profession is chosen yet.
                Assert.False(Find<SimpleButton>(setup, "_OK").Enabled);
                // The non-professional entry is the last missing field and enables OK.
                Find<ComboBox>(setup, "Profession").SelectedItem = ProfessionBase.NonProfessionName;
                Find<SimpleButton>(setup, "_OK").PerformClick();
            });
            When<LoginForm>(login =>
            {
                pLogIn(login, "falsch");
                // After the wrong password the login form stays visible, shows its error and has
                // an emptied password box.
                seen.Add(login.Visible + ": " + Find<LabelControl>(login, "labelInfo").Text + " [" + Find<TextEdit>(login, "PasswordTextBox").Text + "]");
                pLogIn(login, Passwort);
            });
            When<CYRIVORibbonForm>(main =>
            {
                // Records the user, the practice and the ribbon's tab names; only "Datei" is
                // expected.
                seen.Add(UserMinister.CurrentUserIdentity.Name + " in " + PrimeMinister.CurrentPraxis.OrganisationName + ": " + string.Join("|", ((RibbonControl)main.Ribbon).TabPages.Cast<TabPage>().Select(t => t.Text)));
                ((RibbonControl)main.Ribbon).ShowApplicationButtonContentControl();
                // Beenden in the backstage view ends the program, so Main returns.
                Find<Button>(main, "BackstageViewButtonBeenden").PerformClick();
            });

            Program.Main();

            Assert.Equal(new[] {
                "Ersteinrichtung, OK False",
                "True: Der Benutzername und/oder das Passwort sind falsch! []",
                "berger in Praxis Berger: Datei" }, seen);
            // After Main returns, the data store is disconnected.
            Assert.False(DataPortal.IsConnectedToDS);
        }

        [Fact]
        public void Main_CancelAtTheLogin_EndsTheProgram()
        {
            FirstSetupAndLogin();
            // The store and user already exist, so Main goes straight to the login.
            DataPortal.DisConnectDS();
            bool mainShown = false;
            When<LoginForm>(login => Find<SimpleButton>(login, "Cancel").PerformClick());
            // Closes the main form should it appear, so a failing run still ends.
            When<CYRIVORibbonForm>(main => { mainShown = true; main.Close(); });

            Program.Main();

            // Cancel ends Main before any main window opens and leaves no user logged in.
            Assert.False(mainShown);
            Assert.False(UserMinister.IsAuthenticated);
        }
    }
}
