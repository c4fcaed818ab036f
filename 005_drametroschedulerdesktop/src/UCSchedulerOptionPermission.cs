/*
 * Shows each calendar user's permissions (ReadOnly and ReadWrite check boxes) bound to an
 * LCPermissionMatrix, and lets the edits be saved or undone. Saving takes two steps: Save only
 * swaps the grid and bottom buttons for a consent panel, and the accept button on that panel calls
 * DataSource.Save. That accept button becomes clickable only through a callback passed to an
 * OneTickTimer with 2000. After every edit, save, undo or rebind, the Save and Undo buttons are
 * recomputed from DataSource.IsChanged. Rebinding, accepting or denying always brings the grid
 * view back.
 */
using DevExpress.XtraEditors;
using drametro.ctrl;
using DevExpress.XtraLayout.Customization;
using System;

namespace drametro.scheduler.desktop
{
    public partial class UCSchedulerOptionPermission : XtraUserControl
    {
        public UCSchedulerOptionPermission()
        {
            InitializeComponent();
            // In the designer, setup stops after layout, so the note text and grid handlers are
            // only wired up at run time.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode) return;
            _NotePanel.Text = " ● Für jeden Kalender Benutzer kann individuell festgelegt werden,\n    + wie dieser meine Termine sieht bzw\n    + was er damit tun darf.";
            pInitializeGridView();
        }
        /// <summary>
        /// Runs after the constructor, on first load. pInitializeDSGVOPanel copies the grid's
        /// bounds at this moment, so the panel's placement depends on the docked layout present
        /// here.
        /// </summary>
        protected override void OnFirstLoad()
        {
            pInitializeButton();
            pInitializeDSGVOPanel();
        }

        private void pInitializeGridView()
        {
            _GridViewPermission.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _GridViewPermission.PopupMenuShowing += delegate (Object s, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
            {
                if (e.Menu == null) return;
                // Grid Funktionalität für Spalten Filter entfernen, Passend bestimmen
                System.Collections.Generic.List<DevExpress.Utils.Menu.DXMenuItem> toRemoveItems = new System.Collections.Generic.List<DevExpress.Utils.Menu.DXMenuItem>();
                // The menu is cast to DXSubMenuItem and each item's Tag to GridStringId. Matches
                // are collected first and removed afterwards, because removing from Items inside
                // the foreach would break the enumeration.
                foreach (DevExpress.Utils.Menu.DXMenuItem dxMenuItem in ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items)
                {
                    DevExpress.XtraGrid.Localization.GridStringId gsi = (DevExpress.XtraGrid.Localization.GridStringId)(dxMenuItem.Tag);
                    if (gsi == DevExpress.XtraGrid.Localization.GridStringId.MenuColumnColumnCustomization) toRemoveItems.Add(dxMenuItem);
                    else if (gsi == DevExpress.XtraGrid.Localization.GridStringId.MenuColumnFilterEditor) toRemoveItems.Add(dxMenuItem);
                }
                // Passende entfernen
                toRemoveItems.ForEach((myItem) => ((DevExpress.Utils.Menu.DXSubMenuItem)e.Menu).Items.Remove(myItem));
            };
            // ReadWrite is checked before ReadOnly, so a row with both ticked shows the editing
            // text. A row with neither ticked shows the view-only-without-data text.
            _GridViewPermission.CalcPreviewText += delegate (Object s, DevExpress.XtraGrid.Views.Grid.CalcPreviewTextEventArgs e)
            {
                LCPermissionMatrixItem lcPermissionMatrixItem = e.Row as LCPermissionMatrixItem;
                if (lcPermissionMatrixItem != null)
                {
                    if (lcPermissionMatrixItem.ReadWrite)
                    {
                        e.PreviewText = "Dieser Benutzer darf meine Termine und die Patienten bearbeiten.";
                    }
                    else if (lcPermissionMatrixItem.ReadOnly)
                    {
                        e.PreviewText = "Dieser Benutzer darf meine Termine nicht bearbeiten, allerdings sieht er die Patienten Namen.";
                    }
                    else
                    {
                        e.PreviewText = "Dieser Benutzer sieht zwar meine Termine, jedoch ohne dahinterstehenden Daten. Er darf auch nichts bearbeiten.";
                    }
                }
            };

            // Both check columns share this one editor, so this runs for either column. Posting,
            // refreshing and then recomputing the buttons makes IsChanged reflect the click
            // immediately.
            _CheckEdit.EditValueChanged += delegate (object s, EventArgs e)
            {
                _GridViewPermission.PostEditor(); // Dirty flag for Master Grid is not set without this line
                _GridViewPermission.RefreshData();
                pEnableButton();
            };
        }

        internal LCPermissionMatrix DataSource
        {

            get => _GridPermission.DataSource as LCPermissionMatrix;
            set
            {
                // A null value is ignored and the previous binding stays. The getter returns null
                // whenever the grid holds anything other than an LCPermissionMatrix.
                if (value == null) return;
                try
                {
                    _GridPermission.BeginUpdate();
                    _GridViewPermission.BestFitColumns();
                    _GridPermission.DataSource = null;
                    _GridPermission.DataSource = value;
                    pEnableButton();
                    pHideDSGVOPanel();
                }
                finally
                {
                    // EndUpdate sits in finally, so the grid resumes painting even if binding
                    // throws.
                    _GridPermission.EndUpdate();
                }
            }
        }
        private void pEnableButton()
        {
            // Both buttons always share one state: enabled only when bound and IsChanged. For
            // example, after Undo leaves IsChanged false, both turn off.
            _ButtonUndo.Enabled = _ButtonSave.Enabled = DataSource != null && DataSource.IsChanged;
        }

        private void pInitializeButton()
        {
            _ButtonSave.Click += delegate (object s, EventArgs e)
            {
                pShowDSGVOPanel(); // first step save
            };
            _ButtonAcceptDSGVO.Click += delegate (object s, EventArgs e)
            {
                // This is the only place Save is called. When nothing is bound, nothing is saved,
                // but the panel is still hidden.
                DataSource?.Save();
                _GridViewPermission.RefreshData();
                pEnableButton();
                pHideDSGVOPanel(); // save finished
            };
            // Deny only hides the panel, so pending edits remain and Save and Undo stay enabled.
            _ButtonDenyDSGVO.Click += delegate (object s, EventArgs e)
            {
                pHideDSGVOPanel();
            };

            _ButtonUndo.Click += delegate (object s, EventArgs e)
            {
                DataSource?.Undo();
                _GridViewPermission.RefreshData();
                pEnableButton();
            };
        }

        private void pInitializeDSGVOPanel()
        {
            pHideDSGVOPanel();
            _DSGVOPanel.Left = _GridPermission.Left;
            _DSGVOPanel.Width = _GridPermission.Width;
            // The height covers the grid plus the bottom panel, so the consent panel fills the
            // area of both while they are hidden.
            _DSGVOPanel.Height = _GridPermission.Height + _PanelControlBottom.Height;
            _DSGVOPanel.Top = _GridPermission.Top;
        }

        private void pShowDSGVOPanel()
        {
            _DSGVOPanel.Visible = true;
            _PanelControlBottom.Visible = _GridPermission.Visible = false;
            // Accept stays disabled until this callback runs. pHideDSGVOPanel disables it again,
            // so each showing starts a new wait.
            new OneTickTimer(2000
            , delegate () { _ButtonAcceptDSGVO.Enabled = true; }
           );
        }

        private void pHideDSGVOPanel()
        {
            _PanelControlBottom.Visible = _GridPermission.Visible = true;
            _DSGVOPanel.Visible = false;
            _ButtonAcceptDSGVO.Enabled = false;
        }
    }
}
