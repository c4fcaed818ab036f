namespace drametro.scheduler.desktop
{
    partial class UCSchedulerOptionPermission
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._GroupPanel = new DevExpress.XtraEditors.GroupControl();
            this._DSGVOPanel = new DevExpress.XtraEditors.PanelControl();
            this._LabelDSGVOText = new DevExpress.XtraEditors.LabelControl();
            this._PanelCheckButton = new DevExpress.XtraEditors.PanelControl();
            this._ButtonDenyDSGVO = new DevExpress.XtraEditors.SimpleButton();
            this._ButtonAcceptDSGVO = new DevExpress.XtraEditors.SimpleButton();
            this._GridPermission = new DevExpress.XtraGrid.GridControl();
            this._GridViewPermission = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ColumnDisplayName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnReadOnly = new DevExpress.XtraGrid.Columns.GridColumn();
            this._CheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ColumnWrite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnUserID = new DevExpress.XtraGrid.Columns.GridColumn();
            this._PanelControlBottom = new DevExpress.XtraEditors.PanelControl();
            this._ButtonUndo = new DevExpress.XtraEditors.SimpleButton();
            this._ButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this._NotePanel = new drametro.ctrl.InfoPanel();
            this._CaptionLabel = new drametro.ctrl.CaptionLabel();
            ((System.ComponentModel.ISupportInitialize)(this._GroupPanel)).BeginInit();
            this._GroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DSGVOPanel)).BeginInit();
            this._DSGVOPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelCheckButton)).BeginInit();
            this._PanelCheckButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._GridPermission)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridViewPermission)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._CheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelControlBottom)).BeginInit();
            this._PanelControlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._NotePanel)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupPanel
            // 
            this._GroupPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._GroupPanel.Controls.Add(this._DSGVOPanel);
            this._GroupPanel.Controls.Add(this._GridPermission);
            this._GroupPanel.Controls.Add(this._PanelControlBottom);
            this._GroupPanel.Controls.Add(this.panelControl3);
            this._GroupPanel.Controls.Add(this._NotePanel);
            this._GroupPanel.Controls.Add(this._CaptionLabel);
            this._GroupPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GroupPanel.Location = new System.Drawing.Point(0, 0);
            this._GroupPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._GroupPanel.Name = "_GroupPanel";
            this._GroupPanel.Size = new System.Drawing.Size(911, 571);
            this._GroupPanel.TabIndex = 0;
            // 
            // _DSGVOPanel
            // 
            this._DSGVOPanel.Controls.Add(this._LabelDSGVOText);
            this._DSGVOPanel.Controls.Add(this._PanelCheckButton);
            this._DSGVOPanel.Location = new System.Drawing.Point(50, 257);
            this._DSGVOPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this._DSGVOPanel.Margin = new System.Windows.Forms.Padding(4);
            this._DSGVOPanel.Name = "_DSGVOPanel";
            this._DSGVOPanel.Size = new System.Drawing.Size(599, 218);
            this._DSGVOPanel.TabIndex = 5;
            this._DSGVOPanel.Visible = false;
            // 
            // _LabelDSGVOText
            // 
            this._LabelDSGVOText.Appearance.BackColor = System.Drawing.Color.White;
            this._LabelDSGVOText.Appearance.Options.UseBackColor = true;
            this._LabelDSGVOText.Appearance.Options.UseTextOptions = true;
            this._LabelDSGVOText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this._LabelDSGVOText.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this._LabelDSGVOText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._LabelDSGVOText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._LabelDSGVOText.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LabelDSGVOText.Location = new System.Drawing.Point(2, 2);
            this._LabelDSGVOText.Name = "_LabelDSGVOText";
            this._LabelDSGVOText.Padding = new System.Windows.Forms.Padding(10);
            this._LabelDSGVOText.Size = new System.Drawing.Size(595, 150);
            this._LabelDSGVOText.TabIndex = 1;
            this._LabelDSGVOText.Text = ".. der zu akzeptierende DSGVO Text kommt hier.";
            // 
            // _PanelCheckButton
            // 
            this._PanelCheckButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelCheckButton.Controls.Add(this._ButtonDenyDSGVO);
            this._PanelCheckButton.Controls.Add(this._ButtonAcceptDSGVO);
            this._PanelCheckButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._PanelCheckButton.Location = new System.Drawing.Point(2, 152);
            this._PanelCheckButton.Name = "_PanelCheckButton";
            this._PanelCheckButton.Size = new System.Drawing.Size(595, 64);
            this._PanelCheckButton.TabIndex = 0;
            // 
            // _ButtonDenyDSGVO
            // 
            this._ButtonDenyDSGVO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonDenyDSGVO.Location = new System.Drawing.Point(363, 11);
            this._ButtonDenyDSGVO.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonDenyDSGVO.Name = "_ButtonDenyDSGVO";
            this._ButtonDenyDSGVO.Size = new System.Drawing.Size(212, 41);
            this._ButtonDenyDSGVO.TabIndex = 2;
            this._ButtonDenyDSGVO.Text = "Nicht akzeptieren und abbrechen";
            // 
            // _ButtonAcceptDSGVO
            // 
            this._ButtonAcceptDSGVO.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonAcceptDSGVO.Enabled = false;
            this._ButtonAcceptDSGVO.Location = new System.Drawing.Point(93, 11);
            this._ButtonAcceptDSGVO.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonAcceptDSGVO.Name = "_ButtonAcceptDSGVO";
            this._ButtonAcceptDSGVO.Size = new System.Drawing.Size(246, 41);
            this._ButtonAcceptDSGVO.TabIndex = 1;
            this._ButtonAcceptDSGVO.Text = "DSGVO akzeptieren und speichern";
            // 
            // _GridPermission
            // 
            this._GridPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GridPermission.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._GridPermission.Location = new System.Drawing.Point(12, 108);
            this._GridPermission.MainView = this._GridViewPermission;
            this._GridPermission.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._GridPermission.Name = "_GridPermission";
            this._GridPermission.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._CheckEdit});
            this._GridPermission.Size = new System.Drawing.Size(899, 399);
            this._GridPermission.TabIndex = 2;
            this._GridPermission.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._GridViewPermission});
            // 
            // _GridViewPermission
            // 
            this._GridViewPermission.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ColumnDisplayName,
            this.ColumnReadOnly,
            this.ColumnWrite,
            this.ColumnUserID});
            this._GridViewPermission.DetailHeight = 431;
            this._GridViewPermission.GridControl = this._GridPermission;
            this._GridViewPermission.Name = "_GridViewPermission";
            this._GridViewPermission.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this._GridViewPermission.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this._GridViewPermission.OptionsCustomization.AllowColumnMoving = false;
            this._GridViewPermission.OptionsCustomization.AllowColumnResizing = false;
            this._GridViewPermission.OptionsCustomization.AllowFilter = false;
            this._GridViewPermission.OptionsCustomization.AllowGroup = false;
            this._GridViewPermission.OptionsCustomization.AllowQuickHideColumns = false;
            this._GridViewPermission.OptionsCustomization.AllowSort = false;
            this._GridViewPermission.OptionsMenu.EnableColumnMenu = false;
            this._GridViewPermission.OptionsMenu.EnableFooterMenu = false;
            this._GridViewPermission.OptionsMenu.EnableGroupPanelMenu = false;
            this._GridViewPermission.OptionsView.ShowGroupPanel = false;
            this._GridViewPermission.OptionsView.ShowIndicator = false;
            this._GridViewPermission.OptionsView.ShowPreview = true;
            this._GridViewPermission.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ColumnDisplayName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // ColumnDisplayName
            // 
            this.ColumnDisplayName.Caption = "Kalender-User";
            this.ColumnDisplayName.FieldName = "UserDisplayName";
            this.ColumnDisplayName.MinWidth = 23;
            this.ColumnDisplayName.Name = "ColumnDisplayName";
            this.ColumnDisplayName.OptionsColumn.AllowEdit = false;
            this.ColumnDisplayName.OptionsColumn.AllowFocus = false;
            this.ColumnDisplayName.OptionsColumn.ReadOnly = true;
            this.ColumnDisplayName.OptionsColumn.TabStop = false;
            this.ColumnDisplayName.Visible = true;
            this.ColumnDisplayName.VisibleIndex = 0;
            this.ColumnDisplayName.Width = 87;
            // 
            // ColumnReadOnly
            // 
            this.ColumnReadOnly.AppearanceHeader.Options.UseTextOptions = true;
            this.ColumnReadOnly.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnReadOnly.Caption = "Darf meine Patienten-Daten sehen";
            this.ColumnReadOnly.ColumnEdit = this._CheckEdit;
            this.ColumnReadOnly.FieldName = "ReadOnly";
            this.ColumnReadOnly.MinWidth = 23;
            this.ColumnReadOnly.Name = "ColumnReadOnly";
            this.ColumnReadOnly.Visible = true;
            this.ColumnReadOnly.VisibleIndex = 1;
            this.ColumnReadOnly.Width = 87;
            // 
            // _CheckEdit
            // 
            this._CheckEdit.AutoHeight = false;
            this._CheckEdit.Name = "_CheckEdit";
            // 
            // ColumnWrite
            // 
            this.ColumnWrite.AppearanceHeader.Options.UseTextOptions = true;
            this.ColumnWrite.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ColumnWrite.Caption = "Hat Schreibzugriff";
            this.ColumnWrite.ColumnEdit = this._CheckEdit;
            this.ColumnWrite.FieldName = "ReadWrite";
            this.ColumnWrite.MinWidth = 23;
            this.ColumnWrite.Name = "ColumnWrite";
            this.ColumnWrite.Visible = true;
            this.ColumnWrite.VisibleIndex = 2;
            this.ColumnWrite.Width = 87;
            // 
            // ColumnUserID
            // 
            this.ColumnUserID.Caption = "UserID";
            this.ColumnUserID.FieldName = "UserGuid";
            this.ColumnUserID.MinWidth = 23;
            this.ColumnUserID.Name = "ColumnUserID";
            this.ColumnUserID.Width = 87;
            // 
            // _PanelControlBottom
            // 
            this._PanelControlBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelControlBottom.Controls.Add(this._ButtonUndo);
            this._PanelControlBottom.Controls.Add(this._ButtonSave);
            this._PanelControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._PanelControlBottom.Location = new System.Drawing.Point(12, 507);
            this._PanelControlBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PanelControlBottom.Name = "_PanelControlBottom";
            this._PanelControlBottom.Size = new System.Drawing.Size(899, 64);
            this._PanelControlBottom.TabIndex = 4;
            // 
            // _ButtonUndo
            // 
            this._ButtonUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonUndo.Location = new System.Drawing.Point(662, 11);
            this._ButtonUndo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonUndo.Name = "_ButtonUndo";
            this._ButtonUndo.Size = new System.Drawing.Size(213, 41);
            this._ButtonUndo.TabIndex = 1;
            this._ButtonUndo.Text = "Änderungen verwerfen";
            // 
            // _ButtonSave
            // 
            this._ButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonSave.Location = new System.Drawing.Point(413, 11);
            this._ButtonSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonSave.Name = "_ButtonSave";
            this._ButtonSave.Size = new System.Drawing.Size(213, 41);
            this._ButtonSave.TabIndex = 0;
            this._ButtonSave.Text = "Speichern";
            // 
            // panelControl3
            // 
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControl3.Location = new System.Drawing.Point(0, 108);
            this.panelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(12, 463);
            this.panelControl3.TabIndex = 1;
            // 
            // _NotePanel
            // 
            this._NotePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._NotePanel.Appearance.Options.UseBackColor = true;
            this._NotePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._NotePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._NotePanel.Location = new System.Drawing.Point(0, 44);
            this._NotePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._NotePanel.Name = "_NotePanel";
            this._NotePanel.Padding = new System.Windows.Forms.Padding(10, 10, 10, 20);
            this._NotePanel.Size = new System.Drawing.Size(911, 64);
            this._NotePanel.TabIndex = 32;
            // 
            // _CaptionLabel
            // 
            this._CaptionLabel.AllowHtmlString = true;
            this._CaptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionLabel.Appearance.Options.UseFont = true;
            this._CaptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._CaptionLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionLabel.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionLabel.LineVisible = true;
            this._CaptionLabel.Location = new System.Drawing.Point(0, 0);
            this._CaptionLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionLabel.Name = "_CaptionLabel";
            this._CaptionLabel.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionLabel.Size = new System.Drawing.Size(911, 44);
            this._CaptionLabel.TabIndex = 5;
            this._CaptionLabel.Text = "Zuteilung von Berechtigungen  ";
            // 
            // UCSchedulerOptionPermission
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupPanel);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UCSchedulerOptionPermission";
            this.Size = new System.Drawing.Size(911, 571);
            ((System.ComponentModel.ISupportInitialize)(this._GroupPanel)).EndInit();
            this._GroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DSGVOPanel)).EndInit();
            this._DSGVOPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelCheckButton)).EndInit();
            this._PanelCheckButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._GridPermission)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridViewPermission)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._CheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelControlBottom)).EndInit();
            this._PanelControlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._NotePanel)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl _GroupPanel;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraGrid.GridControl _GridPermission;
        private DevExpress.XtraGrid.Views.Grid.GridView _GridViewPermission;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnDisplayName;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnReadOnly;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnWrite;
        private DevExpress.XtraGrid.Columns.GridColumn ColumnUserID;
        private DevExpress.XtraEditors.PanelControl _PanelControlBottom;
        private DevExpress.XtraEditors.SimpleButton _ButtonUndo;
        private DevExpress.XtraEditors.SimpleButton _ButtonSave;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _CheckEdit;
        private drametro.ctrl.CaptionLabel _CaptionLabel;
        private drametro.ctrl.InfoPanel _NotePanel;
        private DevExpress.XtraEditors.PanelControl _DSGVOPanel;
        private DevExpress.XtraEditors.LabelControl _LabelDSGVOText;
        private DevExpress.XtraEditors.PanelControl _PanelCheckButton;
        private DevExpress.XtraEditors.SimpleButton _ButtonAcceptDSGVO;
        private DevExpress.XtraEditors.SimpleButton _ButtonDenyDSGVO;
    }
}
