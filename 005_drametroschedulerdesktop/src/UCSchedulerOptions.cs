/*
 * Options panel for a scheduler control, shown as four tabs inside a popup. Each tab's editor is
 * filled lazily as its page is about to be selected: the general and resources editors get the
 * Scheduler reference, the timetable editor is initialized, and the permission editor gets the
 * current user's permission matrix. Secretaries do not see the timetable and permission tabs. On
 * first load the control subscribes to its parent popup's CloseUp event, which commits database
 * changes and refreshes the scheduler's active view, so closing the popup is the one save path.
 */
using drametro.ctrl;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraScheduler;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;

namespace drametro.scheduler.desktop
{
    public class UCSchedulerOptions : GALVEFENButtonPanelContainer
    {
        bool _Disposed = false;

        public UCSchedulerOptions()
        {
            InitializeComponent();

            // Every button only hides the popup, and hiding it commits changes, so a cancel button
            // would not discard anything.
            ChangeButtonVisible(GALVEFENButtonPanel.CmdButtonKeyCancel, false);

            // Each later tab switch refills the editor of the page being entered.
            pDelegateSelectedPageChanging();

            _TabOptionen.SelectedTabPage = _TabPageAllgemein;
        }

        /// <summary>
        /// The _Disposed flag lets repeated Dispose calls run this only once, and base.Dispose sits
        /// in finally so it runs even if clearing Scheduler throws.
        /// </summary>
        private void pDispose(bool disposing)
        {
            if (!_Disposed) 
            {
                try
                {
                    if (disposing)
                        Scheduler = null;

                    _Disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }


        #region Funktionen
        protected override void OnFirstLoad()
        {
            // Design mode skips the popup subscription and session access below, which need a
            // hosting popup and a current session.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
            {
                base.OnFirstLoad();
                return;
            }
            // By first load the control must be hosted in a PopupControlContainer, since the
            // property is null for any other parent.
            pDelegateCloseUpPopupControlContainer();

            // Secretaries lose the timetable and permission pages; every other user sees all four.
            _TabPageTimeTable.PageVisible = _TabPagePermission.PageVisible = LCSession.CurrentSession.CalendarUser.IsSecretary ? false : true;
            _TabPageAllgemein.PageVisible = _TabPageStandards.PageVisible = true;

            // The general tab starts selected, so its editor gets the scheduler here rather than
            // through a page change.
            pInitializeWorkWeek();

            base.OnFirstLoad();
        }
        #endregion Funktionen

        /// <summary>
        /// Should be assigned before first load; editors receive it only on load or tab entry, and
        /// saving dereferences it.
        /// </summary>
        public SchedulerControl Scheduler { get; set; }

        private void pDelegateSelectedPageChanging()
        {
            _TabOptionen.SelectedPageChanging += (s, e) =>
            {
                if (e.Page == _TabPageAllgemein)
                    pInitializeWorkWeek();
                else if (e.Page == _TabPageTimeTable)
                    pInitializeTimeTable();
                else if (e.Page == _TabPageStandards)
                    pInitializeStandards();
                else if (e.Page == _TabPagePermission)
                    pInitializePermissions();
            };
        }

        private void pInitializeWorkWeek()
        {
            _UCOptionWorkWeek.Scheduler = Scheduler;
        }

        private void pInitializeTimeTable()
        {
            if (LCSession.CurrentSession.CalendarUser.IsSecretary)
                return;

            if(_TabPageTimeTable.PageVisible)
                _UCOptionZeitplan.Initialize();
        }

        private void pInitializeStandards()
        {
            _UCSchedulerOptionStandards.Scheduler = Scheduler;
        }

        /// <summary>
        /// Secretaries never get the matrix, matching the hidden page.
        /// </summary>
        private void pInitializePermissions()
        {
            if (LCSession.CurrentSession.CalendarUser.IsSecretary)
                return;

            _UCSchedulerOptionPermission.DataSource = LCSession.CurrentSession.CalendarUser.PermissionMatrix;
        }

        /// <summary>
        /// Changes are committed first, then the active view is told its layout changed so it
        /// redraws with the saved options.
        /// </summary>
        private void pSaveAllChanges()
        {
            LCDBMinister.CommitChanges();
            Scheduler.ActiveView.LayoutChanged();
        }

        #region Schließen
        protected PopupControlContainer PopupControlContainer => Parent as PopupControlContainer;

        private void pDelegateCloseUpPopupControlContainer()
        {
            PopupControlContainer.CloseUp += (s, e) =>
            {
                pSaveAllChanges();
            };
        }

        /// <summary>
        /// Every key is handled alike: hiding triggers CloseUp, which saves.
        /// </summary>
        protected override void OnButtonClicked(string key)
        {
            pParentHide();
        }

        private void pParentHide()
        {
            try
            {
                // Does nothing when the control is not hosted in a popup.
                if (PopupControlContainer != null)
                    PopupControlContainer.HidePopup();
            }
            catch
            {
                   ;
            }
        }
        #endregion Schließen

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private DevExpress.XtraEditors.GroupControl _GroupInner;
        private DevExpress.XtraTab.XtraTabControl _TabOptionen;
        private DevExpress.XtraTab.XtraTabPage _TabPageAllgemein;
        private DevExpress.XtraTab.XtraTabPage _TabPageTimeTable;
        private DevExpress.XtraTab.XtraTabPage _TabPageStandards;
        private UCSchedulerOptionCommon _UCOptionWorkWeek;
        private UCSchedulerOptionTimeTable _UCOptionZeitplan;
        private UCSchedulerOptionStandards _UCSchedulerOptionStandards;
        private DevExpress.XtraTab.XtraTabPage _TabPagePermission;
        private UCSchedulerOptionPermission _UCSchedulerOptionPermission;

        /// <summary>
        /// Designer components are released first; pDispose then clears Scheduler and calls
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            pDispose(disposing);
        }
        #region private void InitializeComponent()
        private void InitializeComponent()
        {
            this._GroupInner = new DevExpress.XtraEditors.GroupControl();
            this._TabOptionen = new DevExpress.XtraTab.XtraTabControl();
            this._TabPageAllgemein = new DevExpress.XtraTab.XtraTabPage();
            this._UCOptionWorkWeek = new drametro.scheduler.desktop.UCSchedulerOptionCommon();
            this._TabPageTimeTable = new DevExpress.XtraTab.XtraTabPage();
            this._UCOptionZeitplan = new drametro.scheduler.desktop.UCSchedulerOptionTimeTable();
            this._TabPageStandards = new DevExpress.XtraTab.XtraTabPage();
            this._UCSchedulerOptionStandards = new drametro.scheduler.desktop.UCSchedulerOptionStandards();
            this._TabPagePermission = new DevExpress.XtraTab.XtraTabPage();
            this._UCSchedulerOptionPermission = new drametro.scheduler.desktop.UCSchedulerOptionPermission();
            ((System.ComponentModel.ISupportInitialize)(this._BtnPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GroupInner)).BeginInit();
            this._GroupInner.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._TabOptionen)).BeginInit();
            this._TabOptionen.SuspendLayout();
            this._TabPageAllgemein.SuspendLayout();
            this._TabPageTimeTable.SuspendLayout();
            this._TabPageStandards.SuspendLayout();
            this._TabPagePermission.SuspendLayout();
            this.SuspendLayout();
            // 
            // _BtnPanel
            // 
            this._BtnPanel.Location = new System.Drawing.Point(717, 0);
            this._BtnPanel.MinimumSize = new System.Drawing.Size(88, 490);
            this._BtnPanel.Size = new System.Drawing.Size(88, 490);
            // 
            // _GroupInner
            // 
            this._GroupInner.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._GroupInner.Appearance.Options.UseBackColor = true;
            this._GroupInner.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this._GroupInner.AppearanceCaption.Options.UseFont = true;
            this._GroupInner.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._GroupInner.Controls.Add(this._TabOptionen);
            this._GroupInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GroupInner.Location = new System.Drawing.Point(0, 0);
            this._GroupInner.Name = "_GroupInner";
            this._GroupInner.Size = new System.Drawing.Size(717, 490);
            this._GroupInner.TabIndex = 2;
            this._GroupInner.Text = "Überschrift";
            // 
            // _TabOptionen
            // 
            this._TabOptionen.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._TabOptionen.BorderStylePage = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._TabOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TabOptionen.Location = new System.Drawing.Point(0, 0);
            this._TabOptionen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TabOptionen.Name = "_TabOptionen";
            this._TabOptionen.SelectedTabPage = this._TabPageAllgemein;
            this._TabOptionen.Size = new System.Drawing.Size(717, 490);
            this._TabOptionen.TabIndex = 17;
            this._TabOptionen.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this._TabPageAllgemein,
            this._TabPageStandards,
            this._TabPageTimeTable,
            this._TabPagePermission});
            this._TabOptionen.ToolTipController = this._ToolTipController;
            // 
            // _TabPageAllgemein
            // 
            this._TabPageAllgemein.Controls.Add(this._UCOptionWorkWeek);
            this._TabPageAllgemein.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TabPageAllgemein.Name = "_TabPageAllgemein";
            this._TabPageAllgemein.Size = new System.Drawing.Size(715, 460);
            this._TabPageAllgemein.Text = "Allgemein";
            // 
            // _UCOptionWorkWeek
            // 
            this._UCOptionWorkWeek.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UCOptionWorkWeek.Location = new System.Drawing.Point(0, 0);
            this._UCOptionWorkWeek.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UCOptionWorkWeek.Name = "_UCOptionWorkWeek";
            this._UCOptionWorkWeek.Scheduler = null;
            this._UCOptionWorkWeek.Size = new System.Drawing.Size(715, 460);
            this._UCOptionWorkWeek.TabIndex = 0;
            // 
            // _TabPageTimeTable
            // 
            this._TabPageTimeTable.Controls.Add(this._UCOptionZeitplan);
            this._TabPageTimeTable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TabPageTimeTable.Name = "_TabPageTimeTable";
            this._TabPageTimeTable.Size = new System.Drawing.Size(715, 460);
            this._TabPageTimeTable.Text = "Zeitpläne";
            // 
            // _UCOptionZeitplan
            // 
            this._UCOptionZeitplan.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UCOptionZeitplan.Location = new System.Drawing.Point(0, 0);
            this._UCOptionZeitplan.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UCOptionZeitplan.Name = "_UCOptionZeitplan";
            this._UCOptionZeitplan.Size = new System.Drawing.Size(715, 460);
            this._UCOptionZeitplan.TabIndex = 0;
            // 
            // _TabPageStandards
            // 
            this._TabPageStandards.Controls.Add(this._UCSchedulerOptionStandards);
            this._TabPageStandards.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TabPageStandards.Name = "_TabPageStandards";
            this._TabPageStandards.Size = new System.Drawing.Size(715, 460);
            this._TabPageStandards.Text = "Ressourcen";
            // 
            // _UCSchedulerOptionStandards
            // 
            this._UCSchedulerOptionStandards.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UCSchedulerOptionStandards.Location = new System.Drawing.Point(0, 0);
            this._UCSchedulerOptionStandards.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UCSchedulerOptionStandards.Name = "_UCSchedulerOptionStandards";
            this._UCSchedulerOptionStandards.Scheduler = null;
            this._UCSchedulerOptionStandards.Size = new System.Drawing.Size(715, 460);
            this._UCSchedulerOptionStandards.TabIndex = 0;
            // 
            // _TabPagePermission
            // 
            this._TabPagePermission.Controls.Add(this._UCSchedulerOptionPermission);
            this._TabPagePermission.Name = "_TabPageRight";
            this._TabPagePermission.Size = new System.Drawing.Size(715, 460);
            this._TabPagePermission.Text = "Berechtigungen";
            // 
            // _UCSchedulerOptionPermission
            // 
            this._UCSchedulerOptionPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UCSchedulerOptionPermission.Location = new System.Drawing.Point(0, 0);
            this._UCSchedulerOptionPermission.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UCSchedulerOptionPermission.Name = "_UCSchedulerOptionRight";
            this._UCSchedulerOptionPermission.Size = new System.Drawing.Size(715, 460);
            this._UCSchedulerOptionPermission.TabIndex = 0;
            // 
            // UCSchedulerOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.Controls.Add(this._GroupInner);
            this.Name = "UCSchedulerOptions";
            this.Size = new System.Drawing.Size(805, 490);
            this.Controls.SetChildIndex(this._BtnPanel, 0);
            this.Controls.SetChildIndex(this._GroupInner, 0);
            ((System.ComponentModel.ISupportInitialize)(this._BtnPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GroupInner)).EndInit();
            this._GroupInner.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._TabOptionen)).EndInit();
            this._TabOptionen.ResumeLayout(false);
            this._TabPageAllgemein.ResumeLayout(false);
            this._TabPageTimeTable.ResumeLayout(false);
            this._TabPageStandards.ResumeLayout(false);
            this._TabPagePermission.ResumeLayout(false);
            this.ResumeLayout(false);

        }
#endregion
        #endregion Component Designer generated code

    }
}
