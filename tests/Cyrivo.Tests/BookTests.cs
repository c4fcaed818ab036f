/*
 * Integration tests of the cyrivo framework on the test store set up by Store, using the plug-ins
 * of Plugins.cs. pOpenMainForm logs in, stores one patient, can set the user's book XOs, shows the
 * main ribbon form and hands it a new PatientLibrarian; the book, side bar and tour tests start
 * from there and then open the patient's book. pStored reads the patient back in a new session, so
 * the asserts check what was saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using cyrivo.app;
using cyrivo.app.core;
using cyrivo.security;
using cyrivo.winform;
using cyrivo.xo;
using cyrivo.xpo;
using Factory = cyrivo.app.Factory;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Xunit;
using static WinFormsTests.Ui;

namespace Cyrivo.Tests
{
    /// <summary>
    /// The plug-in framework with the test plug-ins of this assembly: found in the program folder, a patient's book
    /// opened through its librarian in the main window, the XOs a user sees, the side bar's layout, the help tour.
    /// </summary>
    public class BookTests : Store
    {
        /// <summary>
        /// These three are set only by pOpenMainForm; the tests that use them call it first.
        /// </summary>
        CYRIVORibbonForm _Form;
        PatientLibrarian _Librarian;
        int _Patient;

        /// <summary> Logged in, a patient stored, the main window showing with the patient librarian. </summary>
        void pOpenMainForm(params Type[] bookXO)
        {
            FirstSetupAndLogin();
            _Patient = NewPerson(new CYRIVOSession(), "Huber", "Eva").Oid;
            // With no types given, the user's stored or default choice stays; otherwise the given
            // types become the user's "Book" choice before any book is created.
            if (bookXO.Length > 0) XOSelector.XO.SetUserXO("Book", nameof(IPatientBookXO), bookXO.ToList());
            _Form = new CYRIVORibbonForm();
            _Form.Show();
            // Lets the shown form work off its pending messages before the librarian is attached.
            Pump(100);
            _Librarian = (PatientLibrarian)Factory.App.NewLibrarian(nameof(PatientLibrarian));
            _Form.Librarian = _Librarian;
        }

        PatientBook pBook
        {
            // The cast gives null when no book is open and throws if the active book is of another
            // type.
            get { return (PatientBook)_Librarian.ActiveBook; }
        }

        static Person pStored(int oid)
        {
            // A new CYRIVOSession for each read, separate from the session of the open book.
            return cyrivo.xpo.Factory.XPO.GetEOByKey<Person>(new CYRIVOSession(), oid);
        }

        [Fact]
        public void Factory_FindsThePlugInsInTheProgramFolder_AndRefusesWhatItCannotMake()
        {
            // Only the two types implementing IPatientBookXO; they are sorted by name because the
            // factory's order is not what is tested.
            Assert.Equal(new[] { typeof(StammdatenXO), typeof(TitelXO) }, Factory.App.FilterAppInterface(typeof(IPatientBookXO)).OrderBy(t => t.Name));
            // Every XO the factory finds must be one of the four test plug-ins.
            Assert.Subset(new HashSet<Type>(Factory.App.FilterXO(typeof(ExtensionBase))), new HashSet<Type> { typeof(StammdatenXO), typeof(TitelXO), typeof(KontaktXO), typeof(OhneInfoXO) });
            Assert.Equal(typeof(StammdatenXO), Factory.App.XOType("StammdatenXO"));
            Assert.Equal("Person", Factory.App.GetXOInfo("TitelXO").EOTypeName);
            // The XO is built by name and disposed once its Caption has been read.
            using (var xo = (StammdatenXO)Factory.App.NewXO("StammdatenXO", new CtorXPO("Person", 1), new CtorBook("PatientBook", 1)))
                Assert.Equal("Stammdaten", xo.Caption);

            // a missing XO description is refused every time, not kept
            Assert.Equal("XOInfo nicht definiert: OhneInfoXO", Assert.Throws<AppFactoryException>(() => Factory.App.GetXOInfo(typeof(OhneInfoXO))).Message);
            Assert.Throws<AppFactoryException>(() => Factory.App.GetXOInfo(typeof(OhneInfoXO)));
            Assert.Equal("Keine Extension mit Namen FehltXO", Assert.Throws<AppFactoryException>(() => Factory.App.NewXO("FehltXO")).Message);
            Assert.Equal("Kein Bibliothekar mit Namen Fehlt", Assert.Throws<AppFactoryException>(() => Factory.App.NewLibrarian("Fehlt")).Message);
            // A book with OID 0 is refused.
            Assert.Equal("Keine leeren Bücher!", Assert.Throws<AppFactoryException>(() => Factory.App.NewBook(new CtorBook("PatientBook", 0))).Message);
        }

        [Fact]
        public void XOSelector_OffersTheXOsOfAnInterface_AndKeepsEachUsersChoice()
        {
            FirstSetupAndLogin();
            // Joins the sorted ReadableNames; TitelXO sets none and shows up under its type name.
            Func<List<IXOInfo>, string> names = list => string.Join(",", list.Select(i => i.ReadableName).OrderBy(n => n));
            Assert.Equal("Stammdaten,TitelXO", names(XOSelector.XO.GetAvailableXO(nameof(IPatientBookXO))));
            // Only StammdatenXO is a default: it uses DefaultXOInfo, while TitelXO uses
            // CommonXOInfo.
            Assert.Equal("Stammdaten", names(XOSelector.XO.GetDefaultXO(nameof(IPatientBookXO))));
            Assert.Equal("Stammdaten", names(XOSelector.XO.GetUserXO("Book", nameof(IPatientBookXO))));

            XOSelector.XO.SetUserXO("Book", nameof(IPatientBookXO), new List<Type> { typeof(TitelXO) });
            // The stored choice survives a logout and a new login.
            UserMinister.Logout();
            UserMinister.Login(Benutzer, Passwort);
            Assert.Equal("TitelXO", names(XOSelector.XO.GetUserXO("Book", nameof(IPatientBookXO))));
            // the side bar's topic is kept apart
            Assert.Equal("KontaktXO", names(XOSelector.XO.GetUserXO("SideBar", nameof(IPatientSideXO))));

            // A type that does not implement the interface is refused, and the earlier choice
            // stays.
            var wrong = Assert.Throws<XOSelectorException>(() => XOSelector.XO.SetUserXO("Book", nameof(IPatientBookXO), new List<Type> { typeof(KontaktXO) }));
            Assert.Equal("KontaktXO implementiert IPatientBookXO nicht!", wrong.Message);
            Assert.Equal("TitelXO", names(XOSelector.XO.GetUserXO("Book", nameof(IPatientBookXO))));

            // Setting null drops the user's choice, so the default applies again.
            XOSelector.XO.SetUserXO("Book", nameof(IPatientBookXO), (List<Type>)null);
            Assert.Equal("Stammdaten", names(XOSelector.XO.GetUserXO("Book", nameof(IPatientBookXO))));
        }

        [Fact]
        public void Book_OpensForARecord_TabsBoundToIt_SwitchOnlyWhenTheLeftTabAllows_SavesAndCloses()
        {
            // Both XOs in this order, so Tab(0) is Stammdaten and Tab(1) is Titel.
            pOpenMainForm(typeof(StammdatenXO), typeof(TitelXO));
            Assert.True(_Librarian.Open(_Patient));
            PatientBook book = pBook;
            // The book sits in the form's private BookContainer, which is read through the Field
            // helper.
            Assert.True(book.Visible && book.Parent == Field<UserControl>(_Form, "BookContainer"));
            var stamm = (StammdatenXO)book.Tab(0);
            var titel = (TitelXO)book.Tab(1);
            XtraTabControl tabs = book.Controls.OfType<XtraTabControl>().Single();
            Assert.Equal(new[] { "Stammdaten", "Titel" }, tabs.TabPages.Select(p => p.Text));
            Assert.Same(stamm, book.Active);
            Assert.Equal("Huber", stamm.Nachname.Text);
            Assert.Equal("Eva", stamm.Vorname.Text);

            // the edit goes into the record; a veto, then an invalid record, keep the tab
            stamm.Nachname.Text = "Huber-Maier";
            stamm.Veto = true;
            Assert.False(book.Activate(titel));
            stamm.Veto = false;
            stamm.Nachname.Text = "";
            Assert.False(book.Activate(titel));
            Assert.Same(stamm, book.Active);
            Assert.Equal("Stammdaten", tabs.SelectedTabPage.Text);
            // Neither refused switch wrote the record: the stored surname is still the old one.
            Assert.Equal("Huber", pStored(_Patient).Nachname);

            // leaving the tab saves it
            stamm.Nachname.Text = "Huber-Maier";
            Assert.True(book.Activate(titel));
            Assert.Same(titel, book.Active);
            Assert.Equal("Titel", tabs.SelectedTabPage.Text);
            Assert.Equal("Huber-Maier", pStored(_Patient).Nachname);

            // a click on a tab header takes the same way
            titel.TitelVorDemNamen.Text = "Dr.";
            tabs.SelectedTabPageIndex = 0;
            Assert.Same(stamm, book.Active);
            // The title typed on the Titel tab was saved when that tab was left.
            Assert.Equal("Dr.", pStored(_Patient).TitelVorDemNamen);

            stamm.Vorname.Text = "Eva Maria";
            // Saving through the librarian writes the active tab's edit without switching tabs.
            Assert.True(_Librarian.SaveBook());
            Assert.Equal("Eva Maria", pStored(_Patient).Vorname);

            // closing the active tab activates its neighbour
            Assert.True(book.Remove(stamm));
            // Removing the XO disposes it and drops its tab page.
            Assert.True(stamm.IsDisposed);
            Assert.Same(titel, book.Active);
            Assert.Equal(new[] { "Titel" }, tabs.TabPages.Select(p => p.Text));

            // Closing the patient's book disposes it, clears ActiveBook and takes it out of the
            // container.
            Assert.True(_Librarian.Close(_Patient));
            Assert.True(book.IsDisposed);
            Assert.Null(_Librarian.ActiveBook);
            Assert.Empty(Field<UserControl>(_Form, "BookContainer").Controls.OfType<WinFormBook>());
        }

        [Fact]
        public void SideBar_ShowsThePatientsPanel_AndItsLayoutIsKeptForTheUser()
        {
            // No XO types are given, so the side bar shows the user's default KontaktXO.
            pOpenMainForm();
            _Librarian.Open(_Patient);
            // the XO's preferred place: auto-hidden at the left
            DockPanel panel = Find<DockPanel>(_Form, "KontaktXO");
            Assert.Equal(DockVisibility.AutoHide, panel.Visibility);
            Assert.IsType<AutoHideContainer>(panel.Parent);
            Assert.Equal("Kontakt", panel.Text);
            Assert.Equal("Huber", Find<TextEdit>(panel, "Nachname").Text);

            // Moves the panel to a visible place on the right. Closing the book then writes the
            // layout to CYRIVORibbonForm.xml in the user's folder and removes the panel.
            panel.Visibility = DockVisibility.Visible;
            panel.Dock = DockingStyle.Right;
            _Librarian.Close(_Patient);
            Assert.True(UserConfiguration.User.UserFolder.File("CYRIVORibbonForm.xml").Exists);
            Assert.Empty(_Form.Controls.Find("KontaktXO", true));

            // Reopening restores the saved place instead of the XO's preferred one, and the panel
            // shows the record again.
            _Librarian.Open(_Patient);
            panel = Find<DockPanel>(_Form, "KontaktXO");
            Assert.Equal(DockVisibility.Visible, panel.Visibility);
            Assert.Equal(DockingStyle.Right, panel.Dock);
            Assert.Equal("Huber", Find<TextEdit>(panel, "Nachname").Text);
        }

        [Fact]
        public void HelpTour_StartsWithF1_GoesOnAndBack_AndEscapeEndsIt()
        {
            pOpenMainForm();
            _Librarian.Open(_Patient);
            var stamm = (StammdatenXO)pBook.Active;

            // Key sends F1 through ProcessCmdKey; true means the XO handled it.
            Assert.True(stamm.Key(Keys.F1));
            // Pumps for up to 2000 ms until a visible GuideFlyoutPanel exists.
            Assert.True(Pump(2000, () => _Form.Controls.Find("GuideFlyoutPanel", true).Any(c => c.Visible)));
            Control tour = _Form.Controls.Find("GuideFlyoutPanel", true).Single();
            Func<string> text = () => Find<LabelControl>(tour, "HelpLabel").Text;
            Assert.Equal("Hier steht der Nachname.", text());

            // Next goes to the second lesson. Back twice from there goes to the first lesson and
            // then wraps to the second, since the tour has two lessons.
            Find<SimpleButton>(tour, "_NextButton").PerformClick();
            Assert.Equal("Hier steht der Vorname.", text());
            Find<SimpleButton>(tour, "_BackButton").PerformClick();
            Find<SimpleButton>(tour, "_BackButton").PerformClick();
            Assert.Equal("Hier steht der Vorname.", text());

            // Escape stops the tour and hides the flyout.
            stamm.Key(Keys.Escape);
            Assert.False(tour.Visible);
        }
    }
}
