/*
 * The main ribbon window, which acts as both a librarian host and a listener on the application
 * message director. On load it fills the 16x16 image collection, gives it to the dock manager, and
 * subscribes. While subscribed, it answers request messages by writing its tooltip controller or
 * image collection into them. Closing is broadcast as a cancellable message so listeners can stop
 * it. After closing, it broadcasts that the form is closed, unsubscribes, and releases the
 * librarian and books. Setting a librarian also links its side bar to this form's dock manager.
 */
using System;
using cyrivo.app.core;
using DevExpress.Utils;

using DevExpress.XtraBars.Ribbon;
using cyrivo.winform.help;
using cyrivo.fso;


namespace cyrivo.winform
{
    public partial class CYRIVORibbonForm : RibbonForm, IWWWRibbonForm
             , IAppMsgListener
    {
        ISideBar _SideBar;

        public CYRIVORibbonForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The loader is built and disposed at once with an empty body, so all of its work on
            // the collection happens inside that lifetime, before the dock manager receives the
            // images below.
            using (new cyrivo.app.local.ImageListLoader16x16(ImageCollection16x16)) ;

            DockManager.Images = ImageCollection16x16;

            // Subscribing registers the two request types from MsgSubscription; from here on other
            // code can ask this form for its tooltip controller and images.
            AppMsgDirektor.App.SubscribeThis(this);
        }

        private void pBackstageViewButtonBeenden_ItemClick(object sender, BackstageViewItemEventArgs e)
        {
            Close();
        }

        private void CYRIVORibbonForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Main- und Kinderformularen können mit Hilfe von Nachrichten
            // sich vom Schliessen des Programms abmelden

            var msg = new AppMsgMainFormCancelClosing();

            AppMsgDirektor.App.DistributeThisMsg(msg);

            // Whatever Cancel value the listeners left on the message decides whether the window
            // stays open.
            e.Cancel = msg.Cancel;
        }

        private void CYRIVORibbonForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            AppMsgDirektor.App.DistributeThisMsg(new AppMsgMainFormClosed());

            AppMsgDirektor.App.UnSubscribeThis(this);

            // Goes through the Librarian setter, which clears both the book controller's librarian
            // and the side bar reference.
            Librarian = null;

            BookController.Clear();
        }

        public void StoreLayoutToXml(File configFile)
        {
            var layoutWriter = new DockPanelLayoutWriter(DockManager, configFile);

            layoutWriter.StoreAllDockPanels();
        }

        public void RestoreLayoutFromXml(File configFile)
        {
            // With no file, the current panels are kept untouched.
            if (configFile == null) return;

            var layoutReader = new DockPanelLayoutReader(DockManager, configFile);

            // Panels are stripped before restoring, so if the layout file does not exist, the dock
            // manager is left with no panels at all.
            pStripAllDockPanels();

            if (layoutReader.LayoutFileExists)
                layoutReader.ReStoreAllDockPanels();
        }

        private void pStripAllDockPanels()
        {
            // Always removing the first panel lets the count fall until nothing is left.
            while (DockManager.Panels.Count > 0)
                DockManager.RemovePanel(DockManager.Panels[0]);
        }

#region IWWWRibbonForm Members

        public ILibrarian Librarian
        {
            get { return BookController.Librarian; }

            set
            {
                // Assigning the same instance again does nothing, so the side bar is not rewired.
                if (BookController.Librarian == value) return;

                if (value == null)
                {
                    BookController.Librarian = null;
                    _SideBar = null;
                    return;
                }

                // Any ILibrarian that is not the concrete Librarian throws InvalidCastException
                // here.
                var librarianOfMe = (cyrivo.app.core.Librarian)value;

                BookController.Librarian = librarianOfMe;

                SideBar = librarianOfMe.SideBar;
            }
        }

        public ISideBar SideBar
        {
            get { return _SideBar; }

            private set
            {
                _SideBar = value;

                if (_SideBar == null) return;

                ((SideBarBase)_SideBar).DockManager = DockManager;
            }
        }

#endregion

#region IAppMsgListener Members

        public virtual Abonnements MsgSubscription
        {
            get
            {
                // A fresh list is built on every read, mapping each request type to the matching
                // pMsgForMe overload.
                var msgSubscription = new Abonnements();

                msgSubscription.AddAbonnement(new Abonnement(typeof(AppMsgGetMainFormToolTipController), new AppMsgForYou<AppMsgGetMainFormToolTipController>(pMsgForMe)));

                msgSubscription.AddAbonnement(new Abonnement(typeof(AppMsgGetMainFormImageCollection16x16), new AppMsgForYou<AppMsgGetMainFormImageCollection16x16>(pMsgForMe)));

                return msgSubscription;
            }
        }

        private void pMsgForMe(AppMsgGetMainFormToolTipController msg)
        {
            msg.ToolTipController = ToolTipController;
        }


        private void pMsgForMe(AppMsgGetMainFormImageCollection16x16 msg)
        {
            msg.ImageCollection16x16 = ImageCollection16x16;
        }
        #endregion

#region nur für abgeleitete Klassen

        /// <summary>
        /// Returns null here, so CurrentRichEdit is null unless a derived form overrides this.
        /// </summary>
        protected virtual DevExpress.XtraRichEdit.RichEditControl RichEditControl { get { return null; } }

        public DevExpress.XtraRichEdit.RichEditControl CurrentRichEdit { get { return this.RichEditControl; } }

        public DevExpress.XtraPrinting.IPrintable CurrentPrintableComponent { get { return null; } }

        public DevExpress.XtraPrinting.IPrintable CurrentExportComponent { get { return null; } }

#endregion
    }

    /// <summary>
    /// Request message: the form fills the field, and the sender reads it back after distribution.
    /// </summary>
    public class AppMsgGetMainFormToolTipController : AppMsgBase
    {
        public DevExpress.Utils.ToolTipController ToolTipController;
    }

    public class AppMsgGetMainFormImageCollection16x16 : AppMsgBase
    {
        public DevExpress.Utils.ImageCollection ImageCollection16x16;
    }

    public class AppMsgMainFormCancelClosing : AppMsgCancelBase
    {
    }

    public class AppMsgMainFormClosed : AppMsgBase
    {
    }
}
