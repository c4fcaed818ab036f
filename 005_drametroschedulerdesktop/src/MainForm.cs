/*
 * Builds the main window and switches between the modules listed in _Modules. The constructor adds
 * one navigation link per module, and each link's Tag carries the module type. Showing a module
 * always goes through pShowModule, which selects the link and hands it to the ModulesNavigator.
 * This happens on load for the first link, on a link click, and on a MsgActivateThisModule
 * message. The form listens for messages only between OnLoad and OnFormClosing. Closing, unless
 * cancelled, hides the current module and then commits the local cache session.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using drametro.ctrl;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Hauptfenster: oben das Ribbon, links die Navigation der Module, daneben das Modul, das der
    /// ModulesNavigator zeigt. Beim Laden wird das erste Modul gezeigt.
    /// </summary>
    internal class MainForm : RibbonForm, IMsgListener
    {
        /// <summary>
        /// Die Module der Navigation, in dieser Reihenfolge. SchedulerModule muss das erste sein,
        /// weil AppointmentList und ReportModule es über Nachrichten fragen.
        /// </summary>
        private static readonly (string Caption, Type ModuleType)[] _Modules = { ("Kalender", typeof(SchedulerModule)), ("Terminliste", typeof(AppointmentList)), ("Drucken", typeof(ReportModule)) };

        private MainRibbon _Ribbon;
        private ToolTipController _ToolTipController;
        private NavBarControl _NavBar;
        private NavBarGroup _NavBarGroupModules;
        private PanelControl _PanelModule;
        private readonly ModulesNavigator _ModulesNavigator;

        public MainForm()
        {
            InitializeComponent();
            // The navigator needs _PanelModule, and AddModuleLink needs _NavBar, so both must come
            // after InitializeComponent.
            _ModulesNavigator = new ModulesNavigator(_PanelModule);
            foreach (var module in _Modules)
            {
                AddModuleLink(module.Caption, module.ModuleType);
            }
        }

        internal MainRibbon Ribbon => _Ribbon;

        internal ToolTipController ToolTipController => _ToolTipController;

        internal ModulesNavigator ModulesNavigator => _ModulesNavigator;

        internal NavBarItemLink AddModuleLink(string caption, Type moduleType)
        {
            // The Tag is how pMsgForMe later finds the link for a module type.
            var item = new NavBarItem(caption) { Tag = new NavBarGroupTagObject(caption, moduleType) };
            // The item is registered with the control before a link to it is added to the group.
            _NavBar.Items.Add(item);
            return _NavBarGroupModules.ItemLinks.Add(item);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Subscribing here and unsubscribing in OnFormClosing ties message handling to the
            // visible lifetime of the form.
            MsgDirector.Msg.Subscribe(this);

            // FirstOrDefault yields null if no link exists. With the current _Modules this is the
            // SchedulerModule link.
            var firstLink = _NavBarGroupModules.ItemLinks.FirstOrDefault();
            if (firstLink != null)
            {
                pShowModule(firstLink);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // A FormClosing handler may set Cancel. In that case the module stays shown and
            // nothing is committed.
            if (e.Cancel)
            {
                return;
            }
            // Das Modul legt beim Verbergen seine Einstellungen in LCUserSetting ab.
            _ModulesNavigator.CurrentModule?.HideModule();
            // The commit follows HideModule so that the settings written while hiding are included
            // in it.
            LCDBMinister.CommitChanges();
            MsgDirector.Msg.UnSubscribe(this);
        }

        private void pShowModule(NavBarItemLink link)
        {
            // Setting SelectedLink keeps the highlight in step when the change comes from a
            // message rather than a click.
            _NavBar.SelectedLink = link;
            _ModulesNavigator.ChangeSelectedItem(link);
        }

        private void pNavBarLinkClicked(object sender, NavBarLinkEventArgs e)
        {
            pShowModule(e.Link);
        }

        #region IMsgListener

        public Abonnements MsgSubscription
        {
            get
            {
                // A new subscription is built on every read, and it covers only
                // MsgActivateThisModule.
                Abonnements my = new Abonnements();
                my.AddAbonnement(new Abonnement(typeof(MsgActivateThisModule), new MsgForYou<MsgActivateThisModule>(pMsgForMe)));
                return my;
            }
        }

        private void pMsgForMe(MsgActivateThisModule msg)
        {
            // Links whose Tag is not a NavBarGroupTagObject never match. If no link has the
            // requested type, the message is ignored.
            var link = _NavBarGroupModules.ItemLinks.FirstOrDefault(l => (l.Item.Tag as NavBarGroupTagObject)?.ModuleType == msg.TypeOfModule);
            if (link != null)
            {
                pShowModule(link);
            }
        }

        #endregion

        private void InitializeComponent()
        {
            this._Ribbon = new MainRibbon();
            this._ToolTipController = new ToolTipController();
            this._NavBar = new NavBarControl();
            this._NavBarGroupModules = new NavBarGroup("Ansichten");
            this._PanelModule = new PanelControl();
            this.SuspendLayout();
            // 
            // _PanelModule
            // 
            this._PanelModule.Dock = DockStyle.Fill;
            this._PanelModule.Name = "_PanelModule";
            // 
            // _NavBar
            // 
            this._NavBar.Dock = DockStyle.Left;
            this._NavBar.Name = "_NavBar";
            this._NavBar.Groups.Add(this._NavBarGroupModules);
            this._NavBar.LinkClicked += new NavBarLinkEventHandler(this.pNavBarLinkClicked);
            // 
            // _Ribbon
            // 
            this._Ribbon.Name = "_Ribbon";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this._PanelModule);
            this.Controls.Add(this._NavBar);
            this.Controls.Add(this._Ribbon);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Online Kalender";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The ToolTipController is in neither Controls nor a components container, so it
                // is disposed here explicitly.
                _ToolTipController.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
