namespace drametro.scheduler.desktop
{
    partial class SchedulerModule
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraScheduler.TimeRuler timeRuler1 = new DevExpress.XtraScheduler.TimeRuler();
            DevExpress.XtraScheduler.TimeRuler timeRuler2 = new DevExpress.XtraScheduler.TimeRuler();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            this._Scheduler = new drametro.scheduler.desktop.DesktopScheduler();
            this._BarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this._SchedulerBarController = new DevExpress.XtraScheduler.UI.SchedulerBarController(this.components);
            this._Calendar = new Calendar();
            this._SplitContainerXO = new DevExpress.XtraEditors.SplitContainerControl();
            this._SplitContainerSideBar = new DevExpress.XtraEditors.SplitContainerControl();
            this._AppointmentSerienViewer = new drametro.scheduler.desktop.AppointmentSeriesViewer();
            this._AppointmentEditor = new drametro.scheduler.desktop.AppointmentEditor();
            this._SplitContainerVertical = new DevExpress.XtraEditors.SplitContainerControl();
            this._PanelTop = new DevExpress.XtraEditors.PanelControl();
            this._ForBackwardButton = new drametro.ctrl.ForBackwardButton();
            this._BtnHeute = new DevExpress.XtraEditors.SimpleButton();
            this._BtnThisWeek = new DevExpress.XtraEditors.SimpleButton();
            this._PanelSearchBox = new DevExpress.XtraEditors.PanelControl();
            this._TextSearchTermin = new DevExpress.XtraEditors.ButtonEdit();
            this._SplitContainerHorizontal = new DevExpress.XtraEditors.SplitContainerControl();
            this._PatientList = new drametro.scheduler.desktop.PatientList();
            ((System.ComponentModel.ISupportInitialize)(this._Scheduler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SchedulerBarController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel1)).BeginInit();
            this._SplitContainerXO.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel2)).BeginInit();
            this._SplitContainerXO.Panel2.SuspendLayout();
            this._SplitContainerXO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerSideBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerSideBar.Panel1)).BeginInit();
            this._SplitContainerSideBar.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerSideBar.Panel2)).BeginInit();
            this._SplitContainerSideBar.Panel2.SuspendLayout();
            this._SplitContainerSideBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerVertical)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerVertical.Panel1)).BeginInit();
            this._SplitContainerVertical.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerVertical.Panel2)).BeginInit();
            this._SplitContainerVertical.Panel2.SuspendLayout();
            this._SplitContainerVertical.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelTop)).BeginInit();
            this._PanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PanelSearchBox)).BeginInit();
            this._PanelSearchBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._TextSearchTermin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerHorizontal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerHorizontal.Panel1)).BeginInit();
            this._SplitContainerHorizontal.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerHorizontal.Panel2)).BeginInit();
            this._SplitContainerHorizontal.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Scheduler
            // 
            this._Scheduler.DateNavigationBar.Visible = false;
            this._Scheduler.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Scheduler.Location = new System.Drawing.Point(0, 60);
            this._Scheduler.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Scheduler.MenuManager = this._BarManager;
            this._Scheduler.Name = "_Scheduler";
            this._Scheduler.OptionsBehavior.UseAsyncMode = false;
            this._Scheduler.OptionsView.FirstDayOfWeek = DevExpress.XtraScheduler.FirstDayOfWeek.Monday;
            this._Scheduler.ResourceNavigator.Visibility = DevExpress.XtraScheduler.ResourceNavigatorVisibility.Always;
            this._Scheduler.Size = new System.Drawing.Size(969, 438);
            this._Scheduler.Start = new System.DateTime(2013, 10, 17, 0, 0, 0, 0);
            this._Scheduler.TabIndex = 7;
            this._Scheduler.Text = "desktopScheduler";
            this._Scheduler.Views.AgendaView.Enabled = false;
            this._Scheduler.Views.DayView.DayCount = 5;
            this._Scheduler.Views.DayView.TimeRulers.Add(timeRuler1);
            this._Scheduler.Views.DayView.TimeSlots.AddRange(new DevExpress.XtraScheduler.TimeSlot[] {
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("01:00:00"), "60 Minuten", "6&0 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:30:00"), "30 Minuten", "&30 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:20:00"), "20 Minuten", "&20 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:15:00"), "15 Minuten", "&15 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:10:00"), "10 Minuten", "10 &Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:05:00"), "5 Minuten", "&5 Minuten")});
            this._Scheduler.Views.FullWeekView.Enabled = true;
            this._Scheduler.Views.GanttView.Enabled = false;
            this._Scheduler.Views.WorkWeekView.TimeRulers.Add(timeRuler2);
            this._Scheduler.Views.WorkWeekView.TimeSlots.AddRange(new DevExpress.XtraScheduler.TimeSlot[] {
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("01:00:00"), "60 Minuten", "6&0 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:30:00"), "30 Minuten", "&30 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:20:00"), "20 Minuten", "&20 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:15:00"), "15 Minuten", "&15 Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:10:00"), "10 Minuten", "10 &Minuten"),
            new DevExpress.XtraScheduler.TimeSlot(System.TimeSpan.Parse("00:05:00"), "5 Minuten", "&5 Minuten")});
            this._Scheduler.Views.YearView.UseOptimizedScrolling = false;
            // 
            // _BarManager
            // 
            this._BarManager.DockControls.Add(this.barDockControlTop);
            this._BarManager.DockControls.Add(this.barDockControlBottom);
            this._BarManager.DockControls.Add(this.barDockControlLeft);
            this._BarManager.DockControls.Add(this.barDockControlRight);
            this._BarManager.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this._BarManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barDockControlTop.Size = new System.Drawing.Size(1254, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 817);
            this.barDockControlBottom.Manager = this._BarManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barDockControlBottom.Size = new System.Drawing.Size(1254, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this._BarManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 817);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1254, 0);
            this.barDockControlRight.Manager = this._BarManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 817);
            // 
            // _SchedulerBarController
            // 
            this._SchedulerBarController.Control = this._Scheduler;
            // 
            // _Calendar
            // 
            this._Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Calendar.Location = new System.Drawing.Point(0, 0);
            this._Calendar.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._Calendar.Name = "_Calendar";
            this._Calendar.Padding = new System.Windows.Forms.Padding(0, 1, 1, 1);
            this._Calendar.Scheduler = null;
            this._Calendar.ShowTodayButton = true;
            this._Calendar.Size = new System.Drawing.Size(273, 294);
            this._Calendar.TabIndex = 9;
            // 
            // _SplitContainerXO
            // 
            this._SplitContainerXO.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainerXO.Location = new System.Drawing.Point(0, 0);
            this._SplitContainerXO.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._SplitContainerXO.Name = "_SplitContainerXO";
            // 
            // _SplitContainerXO.Panel1
            // 
            this._SplitContainerXO.Panel1.Controls.Add(this._SplitContainerSideBar);
            this._SplitContainerXO.Panel1.Text = "Panel1";
            // 
            // _SplitContainerXO.Panel2
            // 
            this._SplitContainerXO.Panel2.Controls.Add(this._SplitContainerVertical);
            this._SplitContainerXO.Panel2.Text = "Panel2";
            this._SplitContainerXO.Size = new System.Drawing.Size(1254, 817);
            this._SplitContainerXO.SplitterPosition = 273;
            this._SplitContainerXO.TabIndex = 11;
            // 
            // _SplitContainerSideBar
            // 
            this._SplitContainerSideBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainerSideBar.Horizontal = false;
            this._SplitContainerSideBar.Location = new System.Drawing.Point(0, 0);
            this._SplitContainerSideBar.Name = "_SplitContainerSideBar";
            // 
            // _SplitContainerSideBar.Panel1
            // 
            this._SplitContainerSideBar.Panel1.Controls.Add(this._Calendar);
            this._SplitContainerSideBar.Panel1.Text = "Panel1";
            // 
            // _SplitContainerSideBar.Panel2
            // 
            this._SplitContainerSideBar.Panel2.Controls.Add(this._AppointmentSerienViewer);
            this._SplitContainerSideBar.Panel2.Controls.Add(this._AppointmentEditor);
            this._SplitContainerSideBar.Panel2.Padding = new System.Windows.Forms.Padding(12);
            this._SplitContainerSideBar.Panel2.Text = "Panel2";
            this._SplitContainerSideBar.Size = new System.Drawing.Size(273, 817);
            this._SplitContainerSideBar.SplitterPosition = 294;
            this._SplitContainerSideBar.TabIndex = 0;
            // 
            // _AppointmentSerienViewer
            // 
            this._AppointmentSerienViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._AppointmentSerienViewer.Location = new System.Drawing.Point(12, 272);
            this._AppointmentSerienViewer.Name = "_AppointmentSerienViewer";
            this._AppointmentSerienViewer.Owner = null;
            this._AppointmentSerienViewer.Padding = new System.Windows.Forms.Padding(0, 24, 0, 0);
            this._AppointmentSerienViewer.Size = new System.Drawing.Size(249, 227);
            this._AppointmentSerienViewer.TabIndex = 1;
            this._AppointmentSerienViewer.Visible = false;
            // 
            // _AppointmentEditor
            // 
            this._AppointmentEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this._AppointmentEditor.Dock = System.Windows.Forms.DockStyle.Top;
            this._AppointmentEditor.Location = new System.Drawing.Point(12, 12);
            this._AppointmentEditor.Name = "_AppointmentEditor";
            this._AppointmentEditor.Size = new System.Drawing.Size(249, 260);
            this._AppointmentEditor.TabIndex = 0;
            this._AppointmentEditor.Visible = false;
            // 
            // _SplitContainerVertical
            // 
            this._SplitContainerVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainerVertical.Horizontal = false;
            this._SplitContainerVertical.Location = new System.Drawing.Point(0, 0);
            this._SplitContainerVertical.Name = "_SplitContainerVertical";
            // 
            // _SplitContainerVertical.Panel1
            // 
            this._SplitContainerVertical.Panel1.Controls.Add(this._Scheduler);
            this._SplitContainerVertical.Panel1.Controls.Add(this._PanelTop);
            this._SplitContainerVertical.Panel1.Text = "Panel1";
            // 
            // _SplitContainerVertical.Panel2
            // 
            this._SplitContainerVertical.Panel2.Controls.Add(this._SplitContainerHorizontal);
            this._SplitContainerVertical.Panel2.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this._SplitContainerVertical.Panel2.Text = "Panel2";
            this._SplitContainerVertical.Size = new System.Drawing.Size(969, 817);
            this._SplitContainerVertical.SplitterPosition = 498;
            this._SplitContainerVertical.TabIndex = 0;
            // 
            // _PanelTop
            // 
            this._PanelTop.Appearance.BackColor = System.Drawing.Color.White;
            this._PanelTop.Appearance.Options.UseBackColor = true;
            this._PanelTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelTop.Controls.Add(this._ForBackwardButton);
            this._PanelTop.Controls.Add(this._BtnHeute);
            this._PanelTop.Controls.Add(this._BtnThisWeek);
            this._PanelTop.Controls.Add(this._PanelSearchBox);
            this._PanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._PanelTop.Location = new System.Drawing.Point(0, 0);
            this._PanelTop.Name = "_PanelTop";
            this._PanelTop.Padding = new System.Windows.Forms.Padding(0, 12, 0, 12);
            this._PanelTop.Size = new System.Drawing.Size(969, 60);
            this._PanelTop.TabIndex = 8;
            // 
            // _ForBackwardButton
            // 
            this._ForBackwardButton.Appearance.BackColor = System.Drawing.Color.White;
            this._ForBackwardButton.Appearance.BackColor2 = System.Drawing.Color.Lavender;
            this._ForBackwardButton.Appearance.Options.UseBackColor = true;
            this._ForBackwardButton.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 13.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ForBackwardButton.AppearanceCaption.ForeColor = System.Drawing.Color.Black;
            this._ForBackwardButton.AppearanceCaption.Options.UseFont = true;
            this._ForBackwardButton.AppearanceCaption.Options.UseForeColor = true;
            this._ForBackwardButton.Caption = "Caption";
            this._ForBackwardButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ForBackwardButton.Location = new System.Drawing.Point(0, 12);
            this._ForBackwardButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._ForBackwardButton.Name = "_ForBackwardButton";
            this._ForBackwardButton.Size = new System.Drawing.Size(494, 36);
            this._ForBackwardButton.TabIndex = 7;
            this._ForBackwardButton.TabStop = false;
            this._ForBackwardButton.TextLeft = "";
            this._ForBackwardButton.TextRight = "";
            // 
            // _BtnHeute
            // 
            this._BtnHeute.AllowFocus = false;
            this._BtnHeute.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._BtnHeute.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this._BtnHeute.Appearance.Options.UseBackColor = true;
            this._BtnHeute.Appearance.Options.UseBorderColor = true;
            this._BtnHeute.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this._BtnHeute.Dock = System.Windows.Forms.DockStyle.Right;
            this._BtnHeute.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this._BtnHeute.Location = new System.Drawing.Point(494, 12);
            this._BtnHeute.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._BtnHeute.Name = "_BtnHeute";
            this._BtnHeute.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this._BtnHeute.Size = new System.Drawing.Size(82, 36);
            toolTipTitleItem1.Text = "Heute";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Heute im Kalender anzeigen";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this._BtnHeute.SuperTip = superToolTip1;
            this._BtnHeute.TabIndex = 6;
            this._BtnHeute.TabStop = false;
            this._BtnHeute.Text = "Heute";
            // 
            // _BtnThisWeek
            // 
            this._BtnThisWeek.AllowFocus = false;
            this._BtnThisWeek.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._BtnThisWeek.Appearance.BorderColor = System.Drawing.Color.Transparent;
            this._BtnThisWeek.Appearance.Options.UseBackColor = true;
            this._BtnThisWeek.Appearance.Options.UseBorderColor = true;
            this._BtnThisWeek.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this._BtnThisWeek.Dock = System.Windows.Forms.DockStyle.Right;
            this._BtnThisWeek.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this._BtnThisWeek.Location = new System.Drawing.Point(576, 12);
            this._BtnThisWeek.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._BtnThisWeek.Name = "_BtnThisWeek";
            this._BtnThisWeek.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
            this._BtnThisWeek.Size = new System.Drawing.Size(90, 36);
            toolTipTitleItem2.Text = "Diese Woche";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Diese Arbeitswoche im Kalender anzeigen";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this._BtnThisWeek.SuperTip = superToolTip2;
            this._BtnThisWeek.TabIndex = 5;
            this._BtnThisWeek.TabStop = false;
            this._BtnThisWeek.Text = "Diese\r\nWoche";
            // 
            // _PanelSearchBox
            // 
            this._PanelSearchBox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelSearchBox.Controls.Add(this._TextSearchTermin);
            this._PanelSearchBox.Dock = System.Windows.Forms.DockStyle.Right;
            this._PanelSearchBox.Location = new System.Drawing.Point(666, 12);
            this._PanelSearchBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PanelSearchBox.Name = "_PanelSearchBox";
            this._PanelSearchBox.Size = new System.Drawing.Size(303, 36);
            this._PanelSearchBox.TabIndex = 3;
            // 
            // _TextSearchTermin
            // 
            this._TextSearchTermin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._TextSearchTermin.Location = new System.Drawing.Point(10, 5);
            this._TextSearchTermin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._TextSearchTermin.Name = "_TextSearchTermin";
            this._TextSearchTermin.Properties.AllowMouseWheel = false;
            this._TextSearchTermin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "", -1, true, true, true, editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, serializableAppearanceObject5, "Führt die Suche aus", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this._TextSearchTermin.Size = new System.Drawing.Size(283, 22);
            this._TextSearchTermin.TabIndex = 3;
            this._TextSearchTermin.TabStop = false;
            // 
            // _SplitContainerHorizontal
            // 
            this._SplitContainerHorizontal.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainerHorizontal.Location = new System.Drawing.Point(0, 12);
            this._SplitContainerHorizontal.Name = "_SplitContainerHorizontal";
            // 
            // _SplitContainerHorizontal.Panel1
            // 
            this._SplitContainerHorizontal.Panel1.Appearance.BackColor = System.Drawing.Color.White;
            this._SplitContainerHorizontal.Panel1.Appearance.Options.UseBackColor = true;
            this._SplitContainerHorizontal.Panel1.AutoScroll = true;
            this._SplitContainerHorizontal.Panel1.Controls.Add(this._PatientList);
            this._SplitContainerHorizontal.Panel1.MinSize = 400;
            this._SplitContainerHorizontal.Panel1.Text = "Panel1";
            // 
            // _SplitContainerHorizontal.Panel2
            // 
            this._SplitContainerHorizontal.Panel2.Appearance.BackColor = System.Drawing.Color.White;
            this._SplitContainerHorizontal.Panel2.Appearance.Options.UseBackColor = true;
            this._SplitContainerHorizontal.Panel2.AutoScroll = true;
            this._SplitContainerHorizontal.Panel2.MinSize = 200;
            this._SplitContainerHorizontal.Panel2.Text = "Panel2";
            this._SplitContainerHorizontal.ShowSplitGlyph = DevExpress.Utils.DefaultBoolean.True;
            this._SplitContainerHorizontal.Size = new System.Drawing.Size(969, 295);
            this._SplitContainerHorizontal.SplitterPosition = 650;
            this._SplitContainerHorizontal.TabIndex = 0;
            // 
            // _PatientList
            // 
            this._PatientList.ButtonAddPatientCaption = "Neue Person erfassen";
            this._PatientList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PatientList.HideSelectionRow = true;
            this._PatientList.Location = new System.Drawing.Point(0, 0);
            this._PatientList.Name = "_PatientList";
            this._PatientList.Size = new System.Drawing.Size(650, 295);
            this._PatientList.TabIndex = 0;
            // 
            // SchedulerModule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainerXO);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "SchedulerModule";
            this.Size = new System.Drawing.Size(1254, 817);
            ((System.ComponentModel.ISupportInitialize)(this._Scheduler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SchedulerBarController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel1)).EndInit();
            this._SplitContainerXO.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO.Panel2)).EndInit();
            this._SplitContainerXO.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerXO)).EndInit();
            this._SplitContainerXO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerSideBar.Panel1)).EndInit();
            this._SplitContainerSideBar.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerSideBar.Panel2)).EndInit();
            this._SplitContainerSideBar.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerSideBar)).EndInit();
            this._SplitContainerSideBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerVertical.Panel1)).EndInit();
            this._SplitContainerVertical.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerVertical.Panel2)).EndInit();
            this._SplitContainerVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerVertical)).EndInit();
            this._SplitContainerVertical.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelTop)).EndInit();
            this._PanelTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._PanelSearchBox)).EndInit();
            this._PanelSearchBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._TextSearchTermin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerHorizontal.Panel1)).EndInit();
            this._SplitContainerHorizontal.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerHorizontal.Panel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainerHorizontal)).EndInit();
            this._SplitContainerHorizontal.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private drametro.scheduler.desktop.DesktopScheduler _Scheduler;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarManager _BarManager;
        private DevExpress.XtraScheduler.UI.SchedulerBarController _SchedulerBarController;
        private Calendar _Calendar;
        private DevExpress.XtraEditors.SplitContainerControl _SplitContainerXO;
        private DevExpress.XtraEditors.SplitContainerControl _SplitContainerSideBar;
        private AppointmentEditor _AppointmentEditor;
        private AppointmentSeriesViewer _AppointmentSerienViewer;
        private DevExpress.XtraEditors.SplitContainerControl _SplitContainerVertical;
        private DevExpress.XtraEditors.PanelControl _PanelTop;
        private DevExpress.XtraEditors.SplitContainerControl _SplitContainerHorizontal;
        private PatientList _PatientList;
        private drametro.ctrl.ForBackwardButton _ForBackwardButton;
        private DevExpress.XtraEditors.SimpleButton _BtnHeute;
        private DevExpress.XtraEditors.SimpleButton _BtnThisWeek;
        private DevExpress.XtraEditors.PanelControl _PanelSearchBox;
        private DevExpress.XtraEditors.ButtonEdit _TextSearchTermin;
    }
}
