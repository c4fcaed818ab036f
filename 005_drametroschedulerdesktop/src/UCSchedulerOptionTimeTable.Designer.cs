namespace drametro.scheduler.desktop {
    partial class UCSchedulerOptionTimeTable {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary> 
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary> 
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraScheduler.TimeRuler timeRuler1 = new DevExpress.XtraScheduler.TimeRuler();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions3 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject10 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject11 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject12 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem17 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions4 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject13 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject14 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject15 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject16 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem18 = new DevExpress.Utils.ToolTipItem();
            this._GroupPanel = new DevExpress.XtraEditors.GroupControl();
            this._ContainerRight = new DevExpress.XtraEditors.PanelControl();
            this.panelControlBottom = new DevExpress.XtraEditors.PanelControl();
            this._ButtonUndo = new DevExpress.XtraEditors.SimpleButton();
            this._ButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this._Scheduler = new DevExpress.XtraScheduler.SchedulerControl();
            this._SchedulerStorage = new DevExpress.XtraScheduler.SchedulerStorage(this.components);
            this._ContainerButtons = new DevExpress.XtraEditors.PanelControl();
            this._BtnRemoveWorkTime = new System.Windows.Forms.Button();
            this._BtnMakeWorkTime = new System.Windows.Forms.Button();
            this._NotePanel = new drametro.ctrl.InfoPanel();
            this._Splitter = new DevExpress.XtraEditors.SplitterControl();
            this._ContainerLeft = new DevExpress.XtraEditors.PanelControl();
            this._ListTimeTable = new DevExpress.XtraEditors.ListBoxControl();
            this._ContainerTB = new DevExpress.XtraEditors.PanelControl();
            this._RemoveTimeTablePopUp = new DevExpress.XtraEditors.PopupContainerEdit();
            this._DeleteTimeTablePopUpContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this._UCDeleteTimeTablePanel = new drametro.scheduler.desktop.WorkTimeButtonPanel();
            this._CaptionDeleteTimeTable = new drametro.ctrl.CaptionLabel();
            this._ConfirmationDeleteTimeTable = new DevExpress.XtraEditors.LabelControl();
            this._NewTimeTablePopUpContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this._UCNewTimeTablePanel = new drametro.scheduler.desktop.WorkTimeButtonPanel();
            this._CaptionNewTimeTable = new drametro.ctrl.CaptionLabel();
            this._NewTimeTableName = new DevExpress.XtraEditors.TextEdit();
            this._LabelBezeichnung = new DevExpress.XtraEditors.LabelControl();
            this._DateEditGueltigAb = new DevExpress.XtraEditors.DateEdit();
            this._LabelGueltigAb = new DevExpress.XtraEditors.LabelControl();
            this._NewTimeTablePopUp = new DevExpress.XtraEditors.PopupContainerEdit();
            this._ContainerResource = new DevExpress.XtraEditors.PanelControl();
            this._CaptionTimeTables = new drametro.ctrl.CaptionLabel();
            this._ResourceComboBox = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this._CaptionResources = new drametro.ctrl.CaptionLabel();
            this._WarningPanel = new drametro.ctrl.WarningPanel();
            this._CaptionPanelTop = new DevExpress.XtraEditors.PanelControl();
            this._CaptionLabel = new drametro.ctrl.CaptionLabel();
            ((System.ComponentModel.ISupportInitialize)(this._GroupPanel)).BeginInit();
            this._GroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerRight)).BeginInit();
            this._ContainerRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlBottom)).BeginInit();
            this.panelControlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Scheduler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SchedulerStorage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerButtons)).BeginInit();
            this._ContainerButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NotePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerLeft)).BeginInit();
            this._ContainerLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ListTimeTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerTB)).BeginInit();
            this._ContainerTB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._RemoveTimeTablePopUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DeleteTimeTablePopUpContainer)).BeginInit();
            this._DeleteTimeTablePopUpContainer.SuspendLayout();
            this._UCDeleteTimeTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NewTimeTablePopUpContainer)).BeginInit();
            this._NewTimeTablePopUpContainer.SuspendLayout();
            this._UCNewTimeTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NewTimeTableName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DateEditGueltigAb.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._DateEditGueltigAb.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._NewTimeTablePopUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerResource)).BeginInit();
            this._ContainerResource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ResourceComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._WarningPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._CaptionPanelTop)).BeginInit();
            this._CaptionPanelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupPanel
            // 
            this._GroupPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._GroupPanel.Controls.Add(this._ContainerRight);
            this._GroupPanel.Controls.Add(this._Splitter);
            this._GroupPanel.Controls.Add(this._ContainerLeft);
            this._GroupPanel.Controls.Add(this._WarningPanel);
            this._GroupPanel.Controls.Add(this._CaptionPanelTop);
            this._GroupPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GroupPanel.Location = new System.Drawing.Point(0, 0);
            this._GroupPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._GroupPanel.Name = "_GroupPanel";
            this._GroupPanel.Size = new System.Drawing.Size(943, 575);
            this._GroupPanel.TabIndex = 1;
            this._GroupPanel.Text = "Stundenpläne für ...";
            // 
            // _ContainerRight
            // 
            this._ContainerRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ContainerRight.Controls.Add(this.panelControlBottom);
            this._ContainerRight.Controls.Add(this._Scheduler);
            this._ContainerRight.Controls.Add(this._ContainerButtons);
            this._ContainerRight.Controls.Add(this._NotePanel);
            this._ContainerRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ContainerRight.Location = new System.Drawing.Point(232, 44);
            this._ContainerRight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ContainerRight.Name = "_ContainerRight";
            this._ContainerRight.Size = new System.Drawing.Size(711, 477);
            this._ContainerRight.TabIndex = 36;
            // 
            // panelControlBottom
            // 
            this.panelControlBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlBottom.Controls.Add(this._ButtonUndo);
            this.panelControlBottom.Controls.Add(this._ButtonSave);
            this.panelControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControlBottom.Location = new System.Drawing.Point(0, 413);
            this.panelControlBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelControlBottom.Name = "panelControlBottom";
            this.panelControlBottom.Size = new System.Drawing.Size(711, 64);
            this.panelControlBottom.TabIndex = 37;
            // 
            // _ButtonUndo
            // 
            this._ButtonUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonUndo.Enabled = false;
            this._ButtonUndo.Location = new System.Drawing.Point(474, 11);
            this._ButtonUndo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonUndo.Name = "_ButtonUndo";
            this._ButtonUndo.Size = new System.Drawing.Size(213, 41);
            this._ButtonUndo.TabIndex = 1;
            this._ButtonUndo.Text = "Änderungen verwerfen";
            this._ButtonUndo.Click += new System.EventHandler(this.pButtonUndo_Click);
            // 
            // _ButtonSave
            // 
            this._ButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ButtonSave.Enabled = false;
            this._ButtonSave.Location = new System.Drawing.Point(225, 11);
            this._ButtonSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._ButtonSave.Name = "_ButtonSave";
            this._ButtonSave.Size = new System.Drawing.Size(213, 41);
            this._ButtonSave.TabIndex = 0;
            this._ButtonSave.Text = "Speichern";
            this._ButtonSave.Click += new System.EventHandler(this.pButtonSave_Click);
            // 
            // _Scheduler
            // 
            this._Scheduler.ActiveViewType = DevExpress.XtraScheduler.SchedulerViewType.WorkWeek;
            this._Scheduler.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._Scheduler.DataStorage = this._SchedulerStorage;
            this._Scheduler.DateNavigationBar.Visible = false;
            this._Scheduler.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Scheduler.Location = new System.Drawing.Point(0, 78);
            this._Scheduler.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._Scheduler.Name = "_Scheduler";
            this._Scheduler.OptionsBehavior.UseAsyncMode = false;
            this._Scheduler.OptionsCustomization.AllowAppointmentCreate = DevExpress.XtraScheduler.UsedAppointmentType.None;
            this._Scheduler.OptionsCustomization.AllowInplaceEditor = DevExpress.XtraScheduler.UsedAppointmentType.None;
            this._Scheduler.OptionsRangeControl.AllowChangeActiveView = false;
            this._Scheduler.OptionsView.FirstDayOfWeek = DevExpress.XtraScheduler.FirstDayOfWeek.Monday;
            this._Scheduler.OptionsView.NavigationButtons.Visibility = DevExpress.XtraScheduler.NavigationButtonVisibility.Never;
            this._Scheduler.OptionsView.ToolTipVisibility = DevExpress.XtraScheduler.ToolTipVisibility.Never;
            this._Scheduler.Size = new System.Drawing.Size(711, 399);
            this._Scheduler.Start = new System.DateTime(2014, 9, 1, 0, 0, 0, 0);
            this._Scheduler.TabIndex = 36;
            this._Scheduler.Text = "schedulerControl1";
            this._Scheduler.Views.DayView.Enabled = false;
            this._Scheduler.Views.GanttView.Enabled = false;
            this._Scheduler.Views.MonthView.Enabled = false;
            this._Scheduler.Views.TimelineView.Enabled = false;
            this._Scheduler.Views.WeekView.Enabled = false;
            this._Scheduler.Views.WorkWeekView.Appearance.HeaderCaption.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._Scheduler.Views.WorkWeekView.Appearance.HeaderCaption.Options.UseFont = true;
            this._Scheduler.Views.WorkWeekView.NavigationButtonVisibility = DevExpress.XtraScheduler.NavigationButtonVisibility.Never;
            this._Scheduler.Views.WorkWeekView.ShowAllDayArea = false;
            this._Scheduler.Views.WorkWeekView.ShowFullWeek = true;
            this._Scheduler.Views.WorkWeekView.ShowMoreButtons = false;
            this._Scheduler.Views.WorkWeekView.StatusLineWidth = 1;
            timeRuler1.ShowCurrentTime = DevExpress.XtraScheduler.CurrentTimeVisibility.Always;
            timeRuler1.ShowMinutes = true;
            timeRuler1.TimeMarkerVisibility = DevExpress.XtraScheduler.TimeMarkerVisibility.Always;
            this._Scheduler.Views.WorkWeekView.TimeRulers.Add(timeRuler1);
            this._Scheduler.Views.YearView.UseOptimizedScrolling = false;
            // 
            // _SchedulerStorage
            // 
            this._SchedulerStorage.Appointments.CommitIdToDataSource = true;
            // 
            // _ContainerButtons
            // 
            this._ContainerButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ContainerButtons.Controls.Add(this._BtnRemoveWorkTime);
            this._ContainerButtons.Controls.Add(this._BtnMakeWorkTime);
            this._ContainerButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this._ContainerButtons.Location = new System.Drawing.Point(0, 44);
            this._ContainerButtons.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ContainerButtons.Name = "_ContainerButtons";
            this._ContainerButtons.Padding = new System.Windows.Forms.Padding(0, 10, 0, 10);
            this._ContainerButtons.Size = new System.Drawing.Size(711, 34);
            this._ContainerButtons.TabIndex = 35;
            // 
            // _BtnRemoveWorkTime
            // 
            this._BtnRemoveWorkTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this._BtnRemoveWorkTime.Location = new System.Drawing.Point(301, 1);
            this._BtnRemoveWorkTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._BtnRemoveWorkTime.Name = "_BtnRemoveWorkTime";
            this._BtnRemoveWorkTime.Size = new System.Drawing.Size(225, 32);
            this._BtnRemoveWorkTime.TabIndex = 1;
            this._BtnRemoveWorkTime.Text = "Auswahl als Freizeit festlegen";
            this._BtnRemoveWorkTime.UseVisualStyleBackColor = false;
            // 
            // _BtnMakeWorkTime
            // 
            this._BtnMakeWorkTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this._BtnMakeWorkTime.Location = new System.Drawing.Point(57, 1);
            this._BtnMakeWorkTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._BtnMakeWorkTime.Name = "_BtnMakeWorkTime";
            this._BtnMakeWorkTime.Size = new System.Drawing.Size(225, 32);
            this._BtnMakeWorkTime.TabIndex = 1;
            this._BtnMakeWorkTime.Text = "Auswahl als Arbeitszeit festlegen";
            this._BtnMakeWorkTime.UseVisualStyleBackColor = false;
            // 
            // _NotePanel
            // 
            this._NotePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._NotePanel.Appearance.Options.UseBackColor = true;
            this._NotePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._NotePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._NotePanel.Location = new System.Drawing.Point(0, 0);
            this._NotePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._NotePanel.Name = "_NotePanel";
            this._NotePanel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this._NotePanel.Size = new System.Drawing.Size(711, 44);
            this._NotePanel.TabIndex = 40;
            // 
            // _Splitter
            // 
            this._Splitter.Location = new System.Drawing.Point(220, 44);
            this._Splitter.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._Splitter.Name = "_Splitter";
            this._Splitter.ShowSplitGlyph = DevExpress.Utils.DefaultBoolean.True;
            this._Splitter.Size = new System.Drawing.Size(12, 477);
            this._Splitter.TabIndex = 38;
            this._Splitter.TabStop = false;
            // 
            // _ContainerLeft
            // 
            this._ContainerLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ContainerLeft.Controls.Add(this._ListTimeTable);
            this._ContainerLeft.Controls.Add(this._ContainerTB);
            this._ContainerLeft.Controls.Add(this._ContainerResource);
            this._ContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._ContainerLeft.Location = new System.Drawing.Point(0, 44);
            this._ContainerLeft.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ContainerLeft.Name = "_ContainerLeft";
            this._ContainerLeft.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this._ContainerLeft.Size = new System.Drawing.Size(220, 477);
            this._ContainerLeft.TabIndex = 34;
            // 
            // _ListTimeTable
            // 
            this._ListTimeTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ListTimeTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ListTimeTable.Location = new System.Drawing.Point(12, 223);
            this._ListTimeTable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ListTimeTable.Name = "_ListTimeTable";
            this._ListTimeTable.Padding = new System.Windows.Forms.Padding(10);
            this._ListTimeTable.ShowFocusRect = false;
            this._ListTimeTable.Size = new System.Drawing.Size(208, 254);
            this._ListTimeTable.TabIndex = 2;
            // 
            // _ContainerTB
            // 
            this._ContainerTB.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._ContainerTB.Appearance.Options.UseBackColor = true;
            this._ContainerTB.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ContainerTB.Controls.Add(this._RemoveTimeTablePopUp);
            this._ContainerTB.Controls.Add(this._DeleteTimeTablePopUpContainer);
            this._ContainerTB.Controls.Add(this._NewTimeTablePopUpContainer);
            this._ContainerTB.Controls.Add(this._NewTimeTablePopUp);
            this._ContainerTB.Dock = System.Windows.Forms.DockStyle.Top;
            this._ContainerTB.Location = new System.Drawing.Point(12, 151);
            this._ContainerTB.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ContainerTB.Name = "_ContainerTB";
            this._ContainerTB.Size = new System.Drawing.Size(208, 72);
            this._ContainerTB.TabIndex = 1;
            // 
            // _RemoveTimeTablePopUp
            // 
            this._RemoveTimeTablePopUp.AllowDrop = true;
            this._RemoveTimeTablePopUp.EditValue = " ";
            this._RemoveTimeTablePopUp.Location = new System.Drawing.Point(52, 18);
            this._RemoveTimeTablePopUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._RemoveTimeTablePopUp.Name = "_RemoveTimeTablePopUp";
            this._RemoveTimeTablePopUp.Properties.AllowFocused = false;
            this._RemoveTimeTablePopUp.Properties.AllowMouseWheel = false;
            this._RemoveTimeTablePopUp.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._RemoveTimeTablePopUp.Properties.Appearance.Options.UseBackColor = true;
            this._RemoveTimeTablePopUp.Properties.AutoHeight = false;
            this._RemoveTimeTablePopUp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            editorButtonImageOptions3.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            editorButtonImageOptions3.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this._RemoveTimeTablePopUp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions3, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, serializableAppearanceObject10, serializableAppearanceObject11, serializableAppearanceObject12, "", null, ((DevExpress.Utils.SuperToolTip)(null)), DevExpress.Utils.ToolTipAnchor.Default)});
            this._RemoveTimeTablePopUp.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._RemoveTimeTablePopUp.Properties.PopupControl = this._DeleteTimeTablePopUpContainer;
            this._RemoveTimeTablePopUp.Properties.PopupSizeable = false;
            this._RemoveTimeTablePopUp.Properties.ShowPopupCloseButton = false;
            this._RemoveTimeTablePopUp.Size = new System.Drawing.Size(36, 36);
            toolTipTitleItem17.Text = "Diesen Zeitplan entfernen";
            toolTipItem17.LeftIndent = 6;
            toolTipItem17.Text = "Löscht diesen Zeitplan nach R" +
    "ückfrage unwiederherstellbar.\r\nHinweis: In keinem Fall werden Termine gelöscht!" +
    "";
            superToolTip9.Items.Add(toolTipTitleItem17);
            superToolTip9.Items.Add(toolTipItem17);
            this._RemoveTimeTablePopUp.SuperTip = superToolTip9;
            this._RemoveTimeTablePopUp.TabIndex = 7;
            this._RemoveTimeTablePopUp.TabStop = false;
            // 
            // _DeleteTimeTablePopUpContainer
            // 
            this._DeleteTimeTablePopUpContainer.Controls.Add(this._UCDeleteTimeTablePanel);
            this._DeleteTimeTablePopUpContainer.Location = new System.Drawing.Point(19, 110);
            this._DeleteTimeTablePopUpContainer.Name = "_DeleteTimeTablePopUpContainer";
            this._DeleteTimeTablePopUpContainer.Size = new System.Drawing.Size(338, 157);
            this._DeleteTimeTablePopUpContainer.TabIndex = 8;
            // 
            // _UCDeleteTimeTablePanel
            // 
            this._UCDeleteTimeTablePanel.ButtonPanelWidth = 88;
            this._UCDeleteTimeTablePanel.Controls.Add(this._CaptionDeleteTimeTable);
            this._UCDeleteTimeTablePanel.Controls.Add(this._ConfirmationDeleteTimeTable);
            this._UCDeleteTimeTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UCDeleteTimeTablePanel.Location = new System.Drawing.Point(0, 0);
            this._UCDeleteTimeTablePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UCDeleteTimeTablePanel.Name = "_UCDeleteTimeTablePanel";
            this._UCDeleteTimeTablePanel.Size = new System.Drawing.Size(338, 157);
            this._UCDeleteTimeTablePanel.TabIndex = 1;
            this._UCDeleteTimeTablePanel.Visible = false;
            // 
            // _CaptionDeleteTimeTable
            // 
            this._CaptionDeleteTimeTable.AllowHtmlString = true;
            this._CaptionDeleteTimeTable.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionDeleteTimeTable.Appearance.Options.UseFont = true;
            this._CaptionDeleteTimeTable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._CaptionDeleteTimeTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionDeleteTimeTable.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionDeleteTimeTable.LineVisible = true;
            this._CaptionDeleteTimeTable.Location = new System.Drawing.Point(0, 0);
            this._CaptionDeleteTimeTable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionDeleteTimeTable.Name = "_CaptionDeleteTimeTable";
            this._CaptionDeleteTimeTable.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionDeleteTimeTable.Size = new System.Drawing.Size(250, 36);
            this._CaptionDeleteTimeTable.TabIndex = 63;
            this._CaptionDeleteTimeTable.Text = "Bestätigung der Löschung  ";
            // 
            // _ConfirmationDeleteTimeTable
            // 
            this._ConfirmationDeleteTimeTable.Appearance.Options.UseTextOptions = true;
            this._ConfirmationDeleteTimeTable.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this._ConfirmationDeleteTimeTable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._ConfirmationDeleteTimeTable.Location = new System.Drawing.Point(17, 65);
            this._ConfirmationDeleteTimeTable.Name = "_ConfirmationDeleteTimeTable";
            this._ConfirmationDeleteTimeTable.Size = new System.Drawing.Size(233, 32);
            this._ConfirmationDeleteTimeTable.TabIndex = 34;
            this._ConfirmationDeleteTimeTable.Text = "Der ausgewählte Zeitplan wird unwiederbringlich gelöscht.";
            // 
            // _NewTimeTablePopUpContainer
            // 
            this._NewTimeTablePopUpContainer.Controls.Add(this._UCNewTimeTablePanel);
            this._NewTimeTablePopUpContainer.Location = new System.Drawing.Point(19, 153);
            this._NewTimeTablePopUpContainer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._NewTimeTablePopUpContainer.Name = "_NewTimeTablePopUpContainer";
            this._NewTimeTablePopUpContainer.Size = new System.Drawing.Size(338, 157);
            this._NewTimeTablePopUpContainer.TabIndex = 6;
            // 
            // _UCNewTimeTablePanel
            // 
            this._UCNewTimeTablePanel.ButtonPanelWidth = 88;
            this._UCNewTimeTablePanel.Controls.Add(this._CaptionNewTimeTable);
            this._UCNewTimeTablePanel.Controls.Add(this._NewTimeTableName);
            this._UCNewTimeTablePanel.Controls.Add(this._LabelBezeichnung);
            this._UCNewTimeTablePanel.Controls.Add(this._DateEditGueltigAb);
            this._UCNewTimeTablePanel.Controls.Add(this._LabelGueltigAb);
            this._UCNewTimeTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UCNewTimeTablePanel.Location = new System.Drawing.Point(0, 0);
            this._UCNewTimeTablePanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._UCNewTimeTablePanel.Name = "_UCNewTimeTablePanel";
            this._UCNewTimeTablePanel.Size = new System.Drawing.Size(338, 157);
            this._UCNewTimeTablePanel.TabIndex = 0;
            this._UCNewTimeTablePanel.Visible = false;
            // 
            // _CaptionNewTimeTable
            // 
            this._CaptionNewTimeTable.AllowHtmlString = true;
            this._CaptionNewTimeTable.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionNewTimeTable.Appearance.Options.UseFont = true;
            this._CaptionNewTimeTable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._CaptionNewTimeTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionNewTimeTable.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionNewTimeTable.LineVisible = true;
            this._CaptionNewTimeTable.Location = new System.Drawing.Point(0, 0);
            this._CaptionNewTimeTable.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionNewTimeTable.Name = "_CaptionNewTimeTable";
            this._CaptionNewTimeTable.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionNewTimeTable.Size = new System.Drawing.Size(250, 36);
            this._CaptionNewTimeTable.TabIndex = 63;
            this._CaptionNewTimeTable.Text = "Neuer Zeitplan  ";
            // 
            // _NewTimeTableName
            // 
            this._NewTimeTableName.Location = new System.Drawing.Point(30, 118);
            this._NewTimeTableName.Name = "_NewTimeTableName";
            this._NewTimeTableName.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this._NewTimeTableName.Properties.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this._NewTimeTableName.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this._NewTimeTableName.Properties.Appearance.Options.UseBackColor = true;
            this._NewTimeTableName.Properties.Appearance.Options.UseBorderColor = true;
            this._NewTimeTableName.Properties.Appearance.Options.UseForeColor = true;
            this._NewTimeTableName.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this._NewTimeTableName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this._NewTimeTableName.Properties.AppearanceFocused.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(14)))), ((int)(((byte)(195)))));
            this._NewTimeTableName.Properties.AppearanceFocused.Options.UseBorderColor = true;
            this._NewTimeTableName.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this._NewTimeTableName.Size = new System.Drawing.Size(158, 22);
            this._NewTimeTableName.TabIndex = 37;
            // 
            // _LabelBezeichnung
            // 
            this._LabelBezeichnung.Location = new System.Drawing.Point(30, 98);
            this._LabelBezeichnung.Name = "_LabelBezeichnung";
            this._LabelBezeichnung.Size = new System.Drawing.Size(76, 16);
            this._LabelBezeichnung.TabIndex = 36;
            this._LabelBezeichnung.Text = "Bezeichnung:";
            // 
            // _DateEditGueltigAb
            // 
            this._DateEditGueltigAb.EditValue = null;
            this._DateEditGueltigAb.Location = new System.Drawing.Point(30, 70);
            this._DateEditGueltigAb.Name = "_DateEditGueltigAb";
            this._DateEditGueltigAb.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this._DateEditGueltigAb.Properties.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this._DateEditGueltigAb.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this._DateEditGueltigAb.Properties.Appearance.Options.UseBackColor = true;
            this._DateEditGueltigAb.Properties.Appearance.Options.UseBorderColor = true;
            this._DateEditGueltigAb.Properties.Appearance.Options.UseForeColor = true;
            this._DateEditGueltigAb.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this._DateEditGueltigAb.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this._DateEditGueltigAb.Properties.AppearanceFocused.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(14)))), ((int)(((byte)(195)))));
            this._DateEditGueltigAb.Properties.AppearanceFocused.Options.UseBorderColor = true;
            this._DateEditGueltigAb.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this._DateEditGueltigAb.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._DateEditGueltigAb.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._DateEditGueltigAb.Properties.DisplayFormat.FormatString = "ddd, dd.MM.yyyy";
            this._DateEditGueltigAb.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this._DateEditGueltigAb.Size = new System.Drawing.Size(160, 22);
            this._DateEditGueltigAb.TabIndex = 35;
            // 
            // _LabelGueltigAb
            // 
            this._LabelGueltigAb.Location = new System.Drawing.Point(30, 48);
            this._LabelGueltigAb.Name = "_LabelGueltigAb";
            this._LabelGueltigAb.Size = new System.Drawing.Size(55, 16);
            this._LabelGueltigAb.TabIndex = 34;
            this._LabelGueltigAb.Text = "Gültig ab:";
            // 
            // _NewTimeTablePopUp
            // 
            this._NewTimeTablePopUp.AllowDrop = true;
            this._NewTimeTablePopUp.EditValue = " ";
            this._NewTimeTablePopUp.Location = new System.Drawing.Point(7, 18);
            this._NewTimeTablePopUp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._NewTimeTablePopUp.Name = "_NewTimeTablePopUp";
            this._NewTimeTablePopUp.Properties.AllowFocused = false;
            this._NewTimeTablePopUp.Properties.AllowMouseWheel = false;
            this._NewTimeTablePopUp.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._NewTimeTablePopUp.Properties.Appearance.Options.UseBackColor = true;
            this._NewTimeTablePopUp.Properties.AutoHeight = false;
            this._NewTimeTablePopUp.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            editorButtonImageOptions4.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            editorButtonImageOptions4.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this._NewTimeTablePopUp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions4, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject13, serializableAppearanceObject14, serializableAppearanceObject15, serializableAppearanceObject16, "", null, ((DevExpress.Utils.SuperToolTip)(null)), DevExpress.Utils.ToolTipAnchor.Default)});
            this._NewTimeTablePopUp.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._NewTimeTablePopUp.Properties.PopupControl = this._NewTimeTablePopUpContainer;
            this._NewTimeTablePopUp.Properties.PopupSizeable = false;
            this._NewTimeTablePopUp.Properties.ShowPopupCloseButton = false;
            this._NewTimeTablePopUp.Size = new System.Drawing.Size(36, 36);
            toolTipTitleItem18.Text = "Neuen Zeitplan zur gewählten Resource hinzufügen";
            toolTipItem18.LeftIndent = 6;
            toolTipItem18.Text = "Erstellt einen neuen Zeitplan, gültig ab einem bestimmten Datum";
            superToolTip10.Items.Add(toolTipTitleItem18);
            superToolTip10.Items.Add(toolTipItem18);
            this._NewTimeTablePopUp.SuperTip = superToolTip10;
            this._NewTimeTablePopUp.TabIndex = 1;
            this._NewTimeTablePopUp.TabStop = false;
            // 
            // _ContainerResource
            // 
            this._ContainerResource.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ContainerResource.Controls.Add(this._CaptionTimeTables);
            this._ContainerResource.Controls.Add(this._ResourceComboBox);
            this._ContainerResource.Controls.Add(this._CaptionResources);
            this._ContainerResource.Dock = System.Windows.Forms.DockStyle.Top;
            this._ContainerResource.Location = new System.Drawing.Point(12, 0);
            this._ContainerResource.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ContainerResource.Name = "_ContainerResource";
            this._ContainerResource.Size = new System.Drawing.Size(208, 151);
            this._ContainerResource.TabIndex = 0;
            // 
            // _CaptionTimeTables
            // 
            this._CaptionTimeTables.AllowHtmlString = true;
            this._CaptionTimeTables.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionTimeTables.Appearance.Options.UseFont = true;
            this._CaptionTimeTables.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._CaptionTimeTables.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionTimeTables.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionTimeTables.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionTimeTables.Location = new System.Drawing.Point(0, 70);
            this._CaptionTimeTables.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionTimeTables.Name = "_CaptionTimeTables";
            this._CaptionTimeTables.Padding = new System.Windows.Forms.Padding(0, 12, 12, 0);
            this._CaptionTimeTables.Size = new System.Drawing.Size(208, 62);
            this._CaptionTimeTables.TabIndex = 64;
            this._CaptionTimeTables.Text = "Zeitpläne dieser Ressource\r\nbearbeiten:  ";
            // 
            // _ResourceComboBox
            // 
            this._ResourceComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this._ResourceComboBox.Location = new System.Drawing.Point(0, 36);
            this._ResourceComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ResourceComboBox.Name = "_ResourceComboBox";
            this._ResourceComboBox.Properties.AutoHeight = false;
            this._ResourceComboBox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._ResourceComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._ResourceComboBox.Size = new System.Drawing.Size(208, 34);
            this._ResourceComboBox.TabIndex = 0;
            // 
            // _CaptionResources
            // 
            this._CaptionResources.AllowHtmlString = true;
            this._CaptionResources.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionResources.Appearance.Options.UseFont = true;
            this._CaptionResources.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._CaptionResources.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionResources.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionResources.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionResources.Location = new System.Drawing.Point(0, 0);
            this._CaptionResources.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionResources.Name = "_CaptionResources";
            this._CaptionResources.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this._CaptionResources.Size = new System.Drawing.Size(208, 36);
            this._CaptionResources.TabIndex = 63;
            this._CaptionResources.Text = "Wähle die Ressource:  ";
            // 
            // _WarningPanel
            // 
            this._WarningPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._WarningPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._WarningPanel.Location = new System.Drawing.Point(0, 521);
            this._WarningPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._WarningPanel.Name = "_WarningPanel";
            this._WarningPanel.Padding = new System.Windows.Forms.Padding(10);
            this._WarningPanel.Size = new System.Drawing.Size(943, 54);
            this._WarningPanel.TabIndex = 37;
            this._WarningPanel.Visible = false;
            // 
            // _CaptionPanelTop
            // 
            this._CaptionPanelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionPanelTop.Controls.Add(this._CaptionLabel);
            this._CaptionPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._CaptionPanelTop.Location = new System.Drawing.Point(0, 0);
            this._CaptionPanelTop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionPanelTop.Name = "_CaptionPanelTop";
            this._CaptionPanelTop.Size = new System.Drawing.Size(943, 44);
            this._CaptionPanelTop.TabIndex = 11;
            // 
            // _CaptionLabel
            // 
            this._CaptionLabel.AllowHtmlString = true;
            this._CaptionLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CaptionLabel.Appearance.Options.UseFont = true;
            this._CaptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this._CaptionLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._CaptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CaptionLabel.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this._CaptionLabel.LineVisible = true;
            this._CaptionLabel.Location = new System.Drawing.Point(0, 0);
            this._CaptionLabel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._CaptionLabel.Name = "_CaptionLabel";
            this._CaptionLabel.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this._CaptionLabel.Size = new System.Drawing.Size(943, 44);
            this._CaptionLabel.TabIndex = 0;
            this._CaptionLabel.Text = "Zeitpläne einer Ressource neu erstellen oder bearbeiten  ";
            // 
            // UCSchedulerOptionTimeTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupPanel);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "UCSchedulerOptionTimeTable";
            this.Size = new System.Drawing.Size(943, 575);
            ((System.ComponentModel.ISupportInitialize)(this._GroupPanel)).EndInit();
            this._GroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ContainerRight)).EndInit();
            this._ContainerRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlBottom)).EndInit();
            this.panelControlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._Scheduler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SchedulerStorage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerButtons)).EndInit();
            this._ContainerButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._NotePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerLeft)).EndInit();
            this._ContainerLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ListTimeTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerTB)).EndInit();
            this._ContainerTB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._RemoveTimeTablePopUp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DeleteTimeTablePopUpContainer)).EndInit();
            this._DeleteTimeTablePopUpContainer.ResumeLayout(false);
            this._UCDeleteTimeTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._NewTimeTablePopUpContainer)).EndInit();
            this._NewTimeTablePopUpContainer.ResumeLayout(false);
            this._UCNewTimeTablePanel.ResumeLayout(false);
            this._UCNewTimeTablePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._NewTimeTableName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DateEditGueltigAb.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._DateEditGueltigAb.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._NewTimeTablePopUp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ContainerResource)).EndInit();
            this._ContainerResource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ResourceComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._WarningPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._CaptionPanelTop)).EndInit();
            this._CaptionPanelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl _GroupPanel;
        private DevExpress.XtraEditors.PanelControl _ContainerRight;
        private DevExpress.XtraEditors.PanelControl _ContainerLeft;
        private DevExpress.XtraEditors.ListBoxControl _ListTimeTable;
        private DevExpress.XtraEditors.PanelControl _ContainerTB;
        private DevExpress.XtraEditors.PanelControl _CaptionPanelTop;
        private DevExpress.XtraEditors.PanelControl _ContainerResource;
        private DevExpress.XtraEditors.ImageComboBoxEdit _ResourceComboBox;
        private DevExpress.XtraScheduler.SchedulerControl _Scheduler;
        private DevExpress.XtraEditors.PanelControl _ContainerButtons;
        private System.Windows.Forms.Button _BtnRemoveWorkTime;
        private System.Windows.Forms.Button _BtnMakeWorkTime;
        private DevExpress.XtraEditors.PopupContainerControl _NewTimeTablePopUpContainer;
        private DevExpress.XtraEditors.PopupContainerEdit _NewTimeTablePopUp;
        private WorkTimeButtonPanel _UCNewTimeTablePanel;
        private DevExpress.XtraEditors.LabelControl _LabelGueltigAb;
        private DevExpress.XtraEditors.DateEdit _DateEditGueltigAb;
        private DevExpress.XtraEditors.TextEdit _NewTimeTableName;
        private DevExpress.XtraEditors.LabelControl _LabelBezeichnung;
        private DevExpress.XtraScheduler.SchedulerStorage _SchedulerStorage;
        private DevExpress.XtraEditors.PanelControl panelControlBottom;
        private DevExpress.XtraEditors.SimpleButton _ButtonUndo;
        private DevExpress.XtraEditors.SimpleButton _ButtonSave;
        private ctrl.InfoPanel _NotePanel;
        private DevExpress.XtraEditors.SplitterControl _Splitter;
        private ctrl.WarningPanel _WarningPanel;
        private ctrl.CaptionLabel _CaptionLabel;
        private DevExpress.XtraEditors.PopupContainerEdit _RemoveTimeTablePopUp;
        private ctrl.CaptionLabel _CaptionNewTimeTable;
        private DevExpress.XtraEditors.PopupContainerControl _DeleteTimeTablePopUpContainer;
        private WorkTimeButtonPanel _UCDeleteTimeTablePanel;
        private ctrl.CaptionLabel _CaptionDeleteTimeTable;
        private DevExpress.XtraEditors.LabelControl _ConfirmationDeleteTimeTable;
        private ctrl.CaptionLabel _CaptionResources;
        private ctrl.CaptionLabel _CaptionTimeTables;
    }
}
