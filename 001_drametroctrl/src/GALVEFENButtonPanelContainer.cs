using drametro.repository;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace drametro.ctrl
{
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public partial class GALVEFENButtonPanelContainer : XtraUserControl, IAdornerUIManagerProvider
    {
        #region GALVEFENButtonPanelContainer fields 

        GuideFlyoutPanel _GuideFlyoutPanel;

        // der Tooltipcontroller ist ein seperates Teil für den ButtonPanel
        protected DevExpress.Utils.ToolTipController _ToolTipController;

        #endregion

        /// <summary>
        /// Designer controls must exist first, because pDelegateCmdPanelClick and the tooltip
        /// assignment below both use _BtnPanel.
        /// </summary>
        public GALVEFENButtonPanelContainer()
        {
            InitializeComponent();
            pDelegateCmdPanelClick();
            _BtnPanel.ToolTipController = _ToolTipController;
        }

        #region GALVEFENButtonPanelContainer properties

        // neue breite des ButtonPanels im aufgeklappten Zustand
        [Browsable(true)]
        [System.ComponentModel.Description("Steuert die Breite im expandierten Zustand")]
        public int ButtonPanelWidth
        {
            // The panel is docked right with a designer minimum width of 88, so Windows Forms
            // raises any smaller width to 88.
            get { return _BtnPanel.Width; }
            set { _BtnPanel.Width = value; }
        }

        #endregion  

        #region GALVEFENButtonPanelContainer public methods

        public void AddButton(string key, string caption)
        {
            _BtnPanel.AddButton(key, caption);
        }
        /// <summary>
        /// Ändert die CMD-Panel-Button-Sichtbarkeit
        /// </summary>
        /// <param name="key"></param>
        /// <param name="visible"></param>
        public void ChangeButtonVisible(string key, bool visible)
        {
            _BtnPanel.ChangeButtonVisible(key, visible);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Aktivierung
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enabled"></param>
        public void ChangeButtonEnabled(string key, bool enabled)
        {
            _BtnPanel.ChangeButtonEnabled(key, enabled);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Bezeichnung
        /// </summary>
        /// <param name="key"></param>
        /// <param name="caption"></param>
        public void ChangeButtonCaption(string key, string caption)
        {
            _BtnPanel.ChangeButtonCaption(key, caption);
        }
        /// <summary>
        /// Ändert die CMD-Panel-Button-CollapsedBezeichnung
        /// </summary>
        /// <param name="key"></param>
        /// <param name="caption"></param>
        public void ChangeButtonCollapsedCaption(string key, string caption)
        {
            _BtnPanel.ChangeButtonCollapsedCaption(key, caption);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Anzeige Text im CollapsedZustand
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enabled"></param>
        public void ChangeButtonTextCollapsedVisible(string key, bool enabled)
        {
            _BtnPanel.ChangeButtonTextCollapsedVisible(key, enabled);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Image Anzeige
        /// </summary>
        /// <param name="key"></param>
        /// <param name="enabled"></param>
        public void ChangeButtonImageCollapsedVisible(string key, bool enabled)
        {
            _BtnPanel.ChangeButtonImageCollapsedVisible(key, enabled);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Tooltip
        /// </summary>
        /// <param name="key"></param>
        /// <param name="tooltiptext"></param>
        public void ChangeButtonToolTip(string key, string tooltiptext)
        {
            _BtnPanel.ChangeButtonToolTip(key, tooltiptext);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Bild
        /// </summary>
        /// <param name="key"></param>
        /// <param name="image"></param>
        public void ChangeButtonImage(string key, System.Drawing.Image image)
        {
            _BtnPanel.ChangeButtonImage(key, image);
        }

        /// <summary>
        /// Ändert die CMD-Panel-Button-Bild links rechts oben unten
        /// </summary>
        /// <param name="key"></param>
        /// <param name="location"></param>
        public void ChangeButtonImageAlignment(string key, DevExpress.XtraEditors.ImageLocation location)
        {
            _BtnPanel.ChangeButtonImageAlignment(key, location);
        }


        public void ChangeButtonTextHAlignment(string key, DevExpress.Utils.HorzAlignment hAlignment)
        {
            _BtnPanel.ChangeButtonTextHAlignment(key, hAlignment);
        }


        /// <summary>
        /// Schliest den Commandpanel auf den schmalen Zustand, zeigt dabei nur die Icons
        /// </summary>
        public void MinimizeButtonPanel()
        {
            _BtnPanel.Minimize();
        }

        /// <summary>
        /// Öffnet den Commandpanel auf den breiten Zustand, zeigt dabei den Text
        /// </summary>
        public void MaximizeButtonPanel()
        {
            _BtnPanel.Maximize();
        }

        #endregion

        #region GALVEFENButtonPanelContainer private methods       

        // Delegate an das Control weiter reichen
        private void pDelegateCmdPanelClick()
        {
            // Every panel click is routed to OnButtonClicked with the button key. Only one
            // delegate is held, so assigning CmdPanelBtnClicked elsewhere replaces this routing.
            _BtnPanel.CmdPanelBtnClicked = new CmdPanelBtnClicked((string key) => OnButtonClicked(key));
        }

        #endregion

        #region GALVEFENButtonPanelContainer virtual methods 

        /// <summary>
        /// Derived containers override this to react to panel buttons; key is the value given to
        /// AddButton. By default a click does nothing.
        /// </summary>
        protected virtual void OnButtonClicked(string key)
        {
        }

        #endregion

        #region GALVEFENButtonPanelContainer Events
        #endregion

        #region GALVEFENButtonPanelContainer Eventhandler
        #endregion

        #region Help-Guide
        /// <summary>
        /// Exposes the designer-created AdornerUIManager, which holds the Guide element, through
        /// the provider interface.
        /// </summary>
        AdornerUIManager IAdornerUIManagerProvider.AdornerUIManager { get { return AdornerUIManager; } }
        /// <summary>
        /// The flyout panel is built on the first call only. Later calls restart it with that first
        /// tutorial, and the list passed then is not used. Each entry holds a target object, a text
        /// and a flyout location.
        /// </summary>
        protected void StartHelpGuide(List<Tuple<object, string, GuideFlyoutLocation>> tutorial)
        {
            if (_GuideFlyoutPanel == null)
                _GuideFlyoutPanel = new GuideFlyoutPanel(this, tutorial);
            _GuideFlyoutPanel.Start();
        }

        /// <summary>
        /// Reached through F1. Derived controls override it to build their tutorial and pass it to
        /// the overload above; by default no guide starts.
        /// </summary>
        protected virtual void StartHelpGuide()
        {
        }

      

        /// <summary>
        /// Does nothing while no guide has been started.
        /// </summary>
        public void StopHelpGuide()
        {
            if (_GuideFlyoutPanel != null)
                _GuideFlyoutPanel.Stop();
        }

        protected void NextHelpGuide()
        {
            if (_GuideFlyoutPanel != null)
                _GuideFlyoutPanel.Next();
        }

        protected void PreviousHelpGuide()
        {
            if (_GuideFlyoutPanel != null)
                _GuideFlyoutPanel.Previous();
        }

        /// <summary>
        /// F1 returns true so no other handler sees it, and the guide start is handed to
        /// OneTickTimer instead of running inside key processing. Escape stops the guide but still
        /// falls through to base, so the form receives the key as well.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
                StopHelpGuide();
            else if (keyData == Keys.F1)
            {
                new OneTickTimer(() =>
                {
                    StartHelpGuide();
                });
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        void IAdornerUIManagerProvider.HelpGuideSelectedElementChanging(object targetElement)
        {
        }

        #endregion
    }
}
