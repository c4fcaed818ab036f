/*
 * Defines the test plug-ins: two XO interfaces, three XOs with static XOInfo descriptions, one XO
 * whose description is null, a book, its librarian and a side bar. PatientLibrarian makes a
 * PatientBook through Factory.App by name. The book asks for the user's IPatientBookXO choice and
 * adds one extension per chosen XO, while PatientSideBar names IPatientSideXO as its interface.
 * Public wrappers such as Open, Activate, Tab, Remove and Key expose protected members so the
 * tests can drive them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using cyrivo.app;
using cyrivo.app.core;
using cyrivo.winform;
using cyrivo.xo;
using cyrivo.xpo;
using Factory = cyrivo.app.Factory;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraEditors;

namespace Cyrivo.Tests
{
    // A plug-in's part, as the program folder would hold it: a librarian of patient books, the book, its XOs (tabs
    // bound to the patient's Person record) and a side bar; Factory.App finds them in cyrivo.tests.dll.

    public interface IPatientBookXO : IExtension { }

    public interface IPatientSideXO : IExtension { }

    /// <summary> The default tab: surname and first name; F1 starts its help tour. </summary>
    public class StammdatenXO : ExtensionBase, IPatientBookXO
    {
        /// <summary>
        /// DefaultXOInfo marks this XO as preselected, and EOTypeName ties it to the Person record.
        /// </summary>
        public static IXOInfo XOInfo => new DefaultXOInfo(typeof(StammdatenXO)) { EOTypeName = "Person", ReadableName = "Stammdaten" };

        public readonly TextEdit Nachname = new TextEdit { Name = "Nachname" };
        public readonly TextEdit Vorname = new TextEdit { Name = "Vorname", Top = 30 };
        /// <summary>
        /// Set by a test to refuse leaving this tab.
        /// </summary>
        public bool Veto;

        public StammdatenXO(CtorXPO ctorXPO, CtorBook owner) : base(ctorXPO, owner)
        {
            Controls.Add(Nachname);
            Controls.Add(Vorname);
        }

        public override string Caption => "Stammdaten";

        /// <summary>
        /// Returning true keeps this tab active; Veto forces that, and otherwise the base class
        /// decides.
        /// </summary>
        protected override bool OnCancelDeActivate() => Veto || base.OnCancelDeActivate();

        protected override void StartHelpGuide()
        {
            // Two lessons in order, each an anchor control, its text and where the flyout appears.
            StartHelpGuide(new List<Tuple<object, string, GuideFlyoutLocation>> {
                Tuple.Create((object)Nachname, "Hier steht der Nachname.", GuideFlyoutLocation.Right),
                Tuple.Create((object)Vorname, "Hier steht der Vorname.", GuideFlyoutLocation.Bottom) });
        }

        public bool Key(Keys key)
        {
            // ProcessCmdKey gets a default Message and the key; its return value tells whether the
            // key was handled.
            var msg = new Message();
            return ProcessCmdKey(ref msg, key);
        }
    }

    /// <summary> A second tab, offered but not preselected. </summary>
    public class TitelXO : ExtensionBase, IPatientBookXO
    {
        /// <summary>
        /// A CommonXOInfo without a ReadableName: offered but not preselected, and listed under its
        /// type name.
        /// </summary>
        public static IXOInfo XOInfo => new CommonXOInfo(typeof(TitelXO)) { EOTypeName = "Person" };

        public readonly TextEdit TitelVorDemNamen = new TextEdit { Name = "TitelVorDemNamen" };

        public TitelXO(CtorXPO ctorXPO, CtorBook owner) : base(ctorXPO, owner)
        {
            Controls.Add(TitelVorDemNamen);
        }

        public override string Caption => "Titel";
    }

    /// <summary> The side bar's panel of the patient. </summary>
    public class KontaktXO : ExtensionBase, IPatientSideXO
    {
        public static IXOInfo XOInfo => new DefaultXOInfo(typeof(KontaktXO)) { EOTypeName = "Person" };

        public readonly TextEdit Nachname = new TextEdit { Name = "Nachname" };

        public KontaktXO(CtorXPO ctorXPO, CtorBook owner) : base(ctorXPO, owner)
        {
            Controls.Add(Nachname);
        }

        public override string Caption => "Kontakt";
    }

    /// <summary> An XO whose description is missing. </summary>
    public class OhneInfoXO : ExtensionBase
    {
        /// <summary>
        /// A null description, which makes Factory.App.GetXOInfo throw.
        /// </summary>
        public static IXOInfo XOInfo => null;
    }

    public class PatientBook : WinFormBook
    {
        public PatientBook(CtorBook ctorBook) : base(ctorBook)
        {
            // One extension per XO the user chose for IPatientBookXO, each bound to this book's
            // OID and session.
            foreach (IXOInfo info in GetUserXO())
                AddExtension(new WinFormBookArgs(info.Type.Name, ctorBook.OID, Session));
        }

        protected override Type GetUserXOInterface() => typeof(IPatientBookXO);

        protected override void OnBookActivating()
        {
            // Activates the first tab only when none is active and at least one exists, so a
            // reactivated book keeps its current tab.
            if (ActiveExtension == null && Count > 0) ActivateExtension(0);
        }

        public IExtension Active => ActiveExtension;

        public IExtension Tab(int index) => GetExtension(index);

        /// <summary>
        /// GetIndex maps the XO to its tab index; the result tells whether the switch was allowed.
        /// </summary>
        public bool Activate(IExtension xo) => ActivateExtension(GetIndex(xo));

        public bool Remove(IExtension xo) => RemoveExtension(GetIndex(xo));
    }

    public class PatientLibrarian : Librarian
    {
        /// <summary>
        /// Private constructor: the tests get instances only through Factory.App.NewLibrarian.
        /// </summary>
        PatientLibrarian() { }

        public override string GetBookName() => "PatientBook";

        /// <summary>
        /// Creates the book through the factory by name, so GetBookName must match the PatientBook
        /// class.
        /// </summary>
        protected override IWinFormBook CreateBook(int oid) => Factory.App.NewBook(new CtorBook(GetBookName(), oid));

        protected override ISideBar CreateSideBar() => Factory.App.NewSideBar("PatientSideBar");

        public bool Open(int oid) => ActivateBook(oid);

        public bool SaveBook() => Save();

        public bool Close(int oid) => CloseBook(oid);
    }

    public class PatientSideBar : SideBarBase
    {
        PatientSideBar() { }

        protected override Type GetUserXOInterface() => typeof(IPatientSideXO);
    }
}
