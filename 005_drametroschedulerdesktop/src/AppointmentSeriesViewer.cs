/*
 * A WinForms user control that lists all appointments of the series the selected scheduler
 * appointment belongs to, in a read-only grid with a date-range caption and a toolbar. Selection
 * and change messages from other controls reach pSetSelectedAppointment, which rebinds the grid,
 * focuses the matching row and updates the caption, toolbar and visibility. In the other
 * direction, focusing a grid row asks other subscribers for the scheduler appointment behind that
 * row and broadcasts it as the new selection. Two flags keep these two directions from triggering
 * each other.
 */
#define CODE_ANALYSIS
#define DEBUG
#define LOCAL
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraScheduler;
using drametro.ctrl;
using drametro.helper;
using drametro.repository;

namespace drametro.scheduler.desktop
{
  internal class AppointmentSeriesViewer : BaseControl
  {
    public AppointmentSeriesViewer()
    {
      InitializeComponent();

      _LabelCaption.Text = "";
    }

    /// <summary>
    /// _Disposed makes repeated Dispose calls reach base.Dispose only once; the Owner reference is
    /// released only on the managed (disposing) path.
    /// </summary>
    private void pDispose(bool disposing)
    {
      if (!_Disposed)
      {
        try
        {
          if (disposing)
          {
            _Owner = null;
          }
          _Disposed = true;
        }
        finally
        {
          base.Dispose(disposing);
        }
      }
    }

    public Control Owner
    {
      get { return _Owner; }
      // _Owner is assigned before subscribing because MsgSubscription passes Owner into the
      // selection subscription; assigning null does not subscribe.
      set
      {
        _Owner = value;
        if (_Owner != null)
          SubscribeThis();
      }
    }

    /// <summary>
    /// Runs only at run time, and in this order: grid colors, toolbar icons, then toolbar state,
    /// which starts disabled because nothing is bound yet.
    /// </summary>
    internal override void ShowControlFirstTime()
    {
      if (!DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
      {
        pInitializeGrid();
        pInitializeToolBar();
        pUpdateToolBar();
      }
    }

    /// <summary>
    /// Index 0 and 1 depend on the order InitializeComponent adds the rules ([Status] = 1, then
    /// [Status]==2); reordering them there swaps these colors.
    /// </summary>
    private void pInitializeGrid()
    {
      // Trennung in Terminen mit Status
      ((FormatConditionRuleExpression)_GridView.FormatRules[0].Rule).Appearance.BackColor = SchedulerMinister.TK.GetAppointmentStatusColor(AppointmentStatus.UserBusy);
      ((FormatConditionRuleExpression)_GridView.FormatRules[1].Rule).Appearance.BackColor = SchedulerMinister.TK.GetAppointmentStatusColor(AppointmentStatus.OutOfOffice);
    }

    private void pInitializeToolBar()
    {
      // Once an icon is present, the toolbar was already set up, so a repeated first-show call
      // leaves captions and images unchanged.
      if (_BarButtonBehandlung.ImageOptions.SvgImage != null)
        return;

      _BarButtonBehandlung.Caption = "";
      _BarButtonBehandlung.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
      _BarButtonBehandlung.ImageOptions.SvgImage = Repository.Shared.Svg["thp_treatment"];

      _BarButtonFastPrint.Caption = "";
      _BarButtonFastPrint.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
      _BarButtonFastPrint.ImageOptions.SvgImage = Repository.Shared.Svg["device_printer"];

      _BarButtonEmailAttach.Caption = "";
      _BarButtonEmailAttach.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
      _BarButtonEmailAttach.ImageOptions.SvgImage = Repository.Shared.Svg["office_email"];

      _BarButtonDeleteSerie.Caption = "";
      _BarButtonDeleteSerie.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
      _BarButtonDeleteSerie.ImageOptions.SvgImage = Repository.Shared.Svg["action_trash"];
    }

    /// <summary>
    /// A new subscription list is built on each read, using whatever Owner holds at that moment.
    /// </summary>
    public override Abonnements MsgSubscription
    {
      get
      {
        Abonnements abos = new Abonnements();
        abos.AddAbonnement(new Abonnement(Owner, typeof(MsgAppointmentSelected), new MsgForYou<MsgAppointmentSelected>(pMsgForMe)));
        abos.AddAbonnement(new Abonnement(typeof(MsgAppointmentChanged), new MsgForYou<MsgAppointmentChanged>(pMsgForMe)));
        return abos;
      }
    }

    /// <summary>
    /// The toolbar, its dock and the grid's empty area, rows and row lines take the control's
    /// BackColor, so the list blends into the surrounding control.
    /// </summary>
    protected override void LookAndFeelStyleChanged()
    {
      _SerienToolBar.Appearance.BackColor = BackColor;
      _SerienToolBar.Appearance.Options.UseBackColor = true;
      _StandaloneBarDockControl.Appearance.BackColor = BackColor;
      _StandaloneBarDockControl.Appearance.Options.UseBackColor = true;

      _GridView.Appearance.Empty.BackColor = BackColor;
      _GridView.Appearance.Empty.Options.UseBackColor = true;
      _GridView.Appearance.Row.BackColor = BackColor;
      _GridView.Appearance.Row.Options.UseBackColor = true;
      _GridView.Appearance.HorzLine.BackColor = BackColor;
      _GridView.Appearance.HorzLine.Options.UseBackColor = true;
    }

    #region Ausgewählten Termin ermitteln
    /// <summary>
    /// Null when no row is focused or when the focused row is not an LCAppointment.
    /// </summary>
    protected LCAppointment SelectedAppointment
    {
      get
      {
        if (_GridView.FocusedRowHandle != GridControl.InvalidRowHandle)
          return _GridView.GetFocusedRow() as LCAppointment;
        else
          return null;
      }
    }
    #endregion

    #region Empfängt Auswahl des ausgewählten Termin
    private void pMsgForMe(MsgAppointmentSelected msg)
    {
      pSetSelectedAppointment(msg.AppointmentToSelect);
    }

    /// <summary>
    /// Ignored while pSelectedAppointmentChanged is broadcasting, so the selection this control
    /// sent itself does not rebind the grid. While it runs, _IsGridDataSourceChanging stops the
    /// row-focus changes caused by rebinding from being sent out again.
    /// </summary>
    private void pSetSelectedAppointment(DevExpress.XtraScheduler.Appointment appmt)
    {
      if (_IsGridSelectionChanging)
        return;

      bool readableByCurrentUser = false;

      try
      {
        _IsGridDataSourceChanging = true;
        _GridView.BeginUpdate();

        // Termine anzeigen / ausblenden
        if (appmt == null || !appmt.LabelKey.Equals(0))
        {
          // Reached for a null appointment or any LabelKey other than 0; readableByCurrentUser
          // stays false, so the finally block hides the control.
          _Grid.DataSource = null;
          _LabelCaption.Text = "";
          pUpdateToolBar();
        }
        else
        {
          LCAppointment lcappmt = appmt.GetSourceObject(SchedulerMinister.TK.Storage) as LCAppointment;
          readableByCurrentUser = lcappmt.IsReadableByCurrentUser;

          Visible = readableByCurrentUser;
          AppointmentSeries serie = lcappmt.GetAppointmentSeries();
          // Rebinds only when UnorderedEqual reports a difference from the bound series, so an
          // unchanged series keeps its current binding.
          if (!Numeric.UnorderedEqual<LCAppointment>(_Grid.DataSource as AppointmentSeries, serie))
          {
            _Grid.DataSource = serie;
          }
          pSelectTerminGridRow(_GridView, lcappmt);
          // A series starting 3 March and ending 28 April gives "Alle Termine dieser Serie: 03.03
          // - 28.04".
          _LabelCaption.Text = string.Format("Alle Termine dieser Serie: {0:dd.MM} - {1:dd.MM}", serie.Start, serie.End);
          pUpdateToolBar();
        }
      }
      finally
      {
        _GridView.BestFitColumns();
        _GridView.EndUpdate();
        _IsGridDataSourceChanging = false;
        // Overrides the earlier Visible assignment: the control is shown only when the user may
        // read the appointment and a row ended up focused.
        Visible = readableByCurrentUser && SelectedAppointment != null;
      }
    }

    private void pFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      pSelectedAppointmentChanged(SelectedAppointment);
    }
    #endregion

    #region Grid -> selektierten Termin an andere senden
    /// <summary>
    /// First asks other subscribers to fill in getAppmt.Appointment, then broadcasts it as the
    /// selection with Owner. Nothing is selected if no subscriber filled it in.
    /// </summary>
    private void pSelectedAppointmentChanged(LCAppointment appmt)
    {
      if (appmt == null)
        return;
      if (_IsGridDataSourceChanging)
        return;
      if (_IsGridSelectionChanging)
        return;

      try
      {
        // Set before sending, so the MsgAppointmentSelected echoed back to this control is ignored
        // by pSetSelectedAppointment.
        _IsGridSelectionChanging = true;

        // Erst christallisierten Termin holen...
        MsgAppointmentGetByLCAppointment getAppmt = new MsgAppointmentGetByLCAppointment(this, appmt);
        DistributeMsg(getAppmt);

        // ...dann auswählen damit Details und Serie nicht unnötig 2mal angezeigt werden
        if (getAppmt.Appointment != null)
          DistributeMsg(new MsgAppointmentSelected(this, Owner) { AppointmentToSelect = getAppmt.Appointment });
      }
      finally
      {
        _IsGridSelectionChanging = false;
      }
    }
    #endregion

    #region Grid synchronisieren
    /// <summary>
    /// Linear scan over the view's rows comparing Oid; the first match gets focus, and with no
    /// match the focus is left unchanged. appmtToSelect must not be null.
    /// </summary>
    private void pSelectTerminGridRow(GridView view, LCAppointment appmtToSelect)
    {
      // Mit dem Grid syncronisieren wird hier nicht unterstützt, da spinnerte Rekursionen drohen
      for (int rowHandle = 0; rowHandle < view.RowCount; rowHandle++)
      {
        LCAppointment appmt = view.GetRow(rowHandle) as LCAppointment;
        if (appmt != null && (appmt.Oid == appmtToSelect.Oid))
        {
          view.FocusedRowHandle = rowHandle;
          break;
        }
      }
    }
    #endregion

    #region Geänderten Termin empfangen
    private void pMsgForMe(MsgAppointmentChanged msg)
    {
      // Nur neu laden, wenn Termin überhaupt angezeigt wird.  Drum herum denken heißt Spinnereien vorbeugen
      AppointmentSeries grd = _Grid.DataSource as AppointmentSeries;
      // Only a change to an appointment of the bound series triggers a reload; other changes, and
      // an empty grid, are ignored.
      if (grd != null && grd.Contains(msg.ChangedLCAppointment))
        pSetSelectedAppointment(msg.ChangedAppointment);
    }
    #endregion

    #region ToolBar
    /// <summary>
    /// All four buttons are enabled exactly when a row is focused.
    /// </summary>
    private void pUpdateToolBar()
    {
      bool itemsVisible = SelectedAppointment != null;

      _BarButtonEmailAttach.Enabled = _BarButtonFastPrint.Enabled = itemsVisible;
      _BarButtonDeleteSerie.Enabled = _BarButtonBehandlung.Enabled = itemsVisible;
    }

    private void pBehandlungItemClick(object sender, ItemClickEventArgs e)
    {
      MsgBox.ShowInformation("TODO: Sende Termine als Behandlungstage an Patienten Dokumention App");
    }

    private void pEmailAttachItemClick(object sender, ItemClickEventArgs e)
    {
      MsgBox.ShowInformation("Sendet Termine als E-Mail an den Patienten:" + Environment.NewLine +
                             "TODO: Sobald wir eine DSGVO-konforme Lösung haben, werden wir diese anbieten.  Das direkte Versenden über herkömmliche, unverschlüsselte E-Mail Provider wäre eine glatte Datenschutzverletzung.");
    }

    private void pFastPrintItemClick(object sender, ItemClickEventArgs e)
    {
      MsgBox.ShowInformation("TODO: Drucke / Exportiere Terminvereinbarung");
    }
    private void pPreviewItemClick(object sender, ItemClickEventArgs e)
    {
      MsgBox.ShowInformation("TODO: Zeige Backstage-Vorschau mit Vorlagen");
    }

    private void pDeleteSerieItemClick(object sender, ItemClickEventArgs e)
    {
      MsgBox.ShowInformation("TODO: Lösche diesen Termin nach Bestätigung");
    }
    #endregion

    /// <summary>
    /// Designer components are disposed first, then pDispose handles the owner reference and the
    /// base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      pDispose(disposing);
    }

    #region XtraDesignr code

    /// <summary>
    /// Grid columns bind to the row fields Status, Location, Start and Time; the two format rules
    /// on the status column are added in a fixed order that pInitializeGrid indexes into.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleExpression formatConditionRuleExpression1 = new DevExpress.XtraEditors.FormatConditionRuleExpression();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule2 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleExpression formatConditionRuleExpression2 = new DevExpress.XtraEditors.FormatConditionRuleExpression();
            this.ColumnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this._BarManager = new DevExpress.XtraBars.BarManager(this.components);
            this._SerienToolBar = new DevExpress.XtraBars.Bar();
            this._BarButtonBehandlung = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonFastPrint = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonEmailAttach = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonDeleteSerie = new DevExpress.XtraBars.BarButtonItem();
            this._StandaloneBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this._BarButtonDeleteTermin = new DevExpress.XtraBars.BarButtonItem();
            this._Grid = new DevExpress.XtraGrid.GridControl();
            this._GridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ColumnOrder = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnStart = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ColumnTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this._PanelCaption = new DevExpress.XtraEditors.PanelControl();
            this._LabelCaption = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelCaption)).BeginInit();
            this._PanelCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // ColumnStatus
            // 
            this.ColumnStatus.FieldName = "Status";
            this.ColumnStatus.MinWidth = 10;
            this.ColumnStatus.Name = "ColumnStatus";
            this.ColumnStatus.OptionsColumn.AllowFocus = false;
            this.ColumnStatus.OptionsColumn.FixedWidth = true;
            this.ColumnStatus.OptionsColumn.ShowCaption = false;
            this.ColumnStatus.Visible = true;
            this.ColumnStatus.VisibleIndex = 0;
            this.ColumnStatus.Width = 10;
            // 
            // _BarManager
            // 
            this._BarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._SerienToolBar});
            this._BarManager.DockControls.Add(this.barDockControlTop);
            this._BarManager.DockControls.Add(this.barDockControlBottom);
            this._BarManager.DockControls.Add(this.barDockControlLeft);
            this._BarManager.DockControls.Add(this.barDockControlRight);
            this._BarManager.DockControls.Add(this._StandaloneBarDockControl);
            this._BarManager.Form = this;
            this._BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._BarButtonBehandlung,
            this._BarButtonEmailAttach,
            this._BarButtonFastPrint,
            this._BarButtonDeleteSerie,
            this._BarButtonDeleteTermin});
            this._BarManager.MaxItemId = 9;
            // 
            // _SerienToolBar
            // 
            this._SerienToolBar.BarName = "_SerienToolBar";
            this._SerienToolBar.CanDockStyle = ((DevExpress.XtraBars.BarCanDockStyle)((DevExpress.XtraBars.BarCanDockStyle.Top | DevExpress.XtraBars.BarCanDockStyle.Standalone)));
            this._SerienToolBar.DockCol = 0;
            this._SerienToolBar.DockRow = 0;
            this._SerienToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this._SerienToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonBehandlung),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonFastPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonEmailAttach),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonDeleteSerie)});
            this._SerienToolBar.OptionsBar.AllowQuickCustomization = false;
            this._SerienToolBar.OptionsBar.DisableClose = true;
            this._SerienToolBar.OptionsBar.DisableCustomization = true;
            this._SerienToolBar.OptionsBar.DrawBorder = false;
            this._SerienToolBar.OptionsBar.DrawDragBorder = false;
            this._SerienToolBar.OptionsBar.UseWholeRow = true;
            this._SerienToolBar.StandaloneBarDockControl = this._StandaloneBarDockControl;
            this._SerienToolBar.Text = "_SerienToolBar";
            // 
            // _BarButtonBehandlung
            // 
            this._BarButtonBehandlung.Caption = "Beh";
            this._BarButtonBehandlung.Id = 2;
            this._BarButtonBehandlung.Name = "_BarButtonBehandlung";
            toolTipTitleItem1.Text = "Terminserie übernehmen";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Erstellt mit den Terminen eine Behandlungsserie im Patientenbuch";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this._BarButtonBehandlung.SuperTip = superToolTip1;
            this._BarButtonBehandlung.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBehandlungItemClick);
            // 
            // _BarButtonFastPrint
            // 
            this._BarButtonFastPrint.Caption = "Print";
            this._BarButtonFastPrint.Id = 5;
            this._BarButtonFastPrint.Name = "_BarButtonFastPrint";
            toolTipTitleItem2.Text = "Terminvereinbarung drucken";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Druckt unverzüglich die Terminvereinbarung dieser Serie auf dem Standarddrucker";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this._BarButtonFastPrint.SuperTip = superToolTip2;
            this._BarButtonFastPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pFastPrintItemClick);
            // 
            // _BarButtonEmailAttach
            // 
            this._BarButtonEmailAttach.Caption = "Mail";
            this._BarButtonEmailAttach.Id = 4;
            this._BarButtonEmailAttach.Name = "_BarButtonEmailAttach";
            toolTipTitleItem3.Text = "Terminvereinbarung senden";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Sendet die Terminvereinbarung dieser Serie an die Email-Adresse des Patienten";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this._BarButtonEmailAttach.SuperTip = superToolTip3;
            this._BarButtonEmailAttach.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pEmailAttachItemClick);
            // 
            // _BarButtonDeleteSerie
            // 
            this._BarButtonDeleteSerie.Caption = "Del";
            this._BarButtonDeleteSerie.Id = 7;
            this._BarButtonDeleteSerie.Name = "_BarButtonDeleteSerie";
            toolTipTitleItem4.Text = "Terminserie löschen";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Löscht alle Termine dieser Serie unwiederbringlich";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this._BarButtonDeleteSerie.SuperTip = superToolTip4;
            this._BarButtonDeleteSerie.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pDeleteSerieItemClick);
            // 
            // _StandaloneBarDockControl
            // 
            this._StandaloneBarDockControl.AutoSize = true;
            this._StandaloneBarDockControl.CausesValidation = false;
            this._StandaloneBarDockControl.Dock = System.Windows.Forms.DockStyle.Top;
            this._StandaloneBarDockControl.Location = new System.Drawing.Point(40, 30);
            this._StandaloneBarDockControl.Manager = this._BarManager;
            this._StandaloneBarDockControl.Name = "_StandaloneBarDockControl";
            this._StandaloneBarDockControl.Padding = new System.Windows.Forms.Padding(40, 0, 40, 0);
            this._StandaloneBarDockControl.Size = new System.Drawing.Size(394, 25);
            this._StandaloneBarDockControl.Text = "_StandaloneBarDockControl";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(40, 0);
            this.barDockControlTop.Manager = this._BarManager;
            this.barDockControlTop.Size = new System.Drawing.Size(394, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(40, 492);
            this.barDockControlBottom.Manager = this._BarManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(394, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(40, 0);
            this.barDockControlLeft.Manager = this._BarManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 492);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(434, 0);
            this.barDockControlRight.Manager = this._BarManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 492);
            // 
            // _BarButtonDeleteTermin
            // 
            this._BarButtonDeleteTermin.Caption = "Del";
            this._BarButtonDeleteTermin.Id = 8;
            this._BarButtonDeleteTermin.Name = "_BarButtonDeleteTermin";
            // 
            // _Grid
            // 
            this._Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._Grid.Location = new System.Drawing.Point(40, 55);
            this._Grid.MainView = this._GridView;
            this._Grid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._Grid.Name = "_Grid";
            this._Grid.Padding = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this._Grid.Size = new System.Drawing.Size(394, 437);
            this._Grid.TabIndex = 0;
            this._Grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._GridView});
            // 
            // _GridView
            // 
            this._GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._GridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ColumnStatus,
            this.ColumnOrder,
            this.ColumnStart,
            this.ColumnTime});
            this._GridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridFormatRule1.Column = this.ColumnStatus;
            gridFormatRule1.Name = "FormatCancelled";
            formatConditionRuleExpression1.Appearance.BackColor = System.Drawing.Color.Red;
            formatConditionRuleExpression1.Appearance.Options.UseBackColor = true;
            formatConditionRuleExpression1.Expression = "[Status] = 1";
            gridFormatRule1.Rule = formatConditionRuleExpression1;
            gridFormatRule2.Column = this.ColumnStatus;
            gridFormatRule2.Name = "FormatTruant";
            formatConditionRuleExpression2.Appearance.BackColor = System.Drawing.Color.Firebrick;
            formatConditionRuleExpression2.Appearance.Options.UseBackColor = true;
            formatConditionRuleExpression2.Expression = "[Status]==2";
            gridFormatRule2.Rule = formatConditionRuleExpression2;
            this._GridView.FormatRules.Add(gridFormatRule1);
            this._GridView.FormatRules.Add(gridFormatRule2);
            this._GridView.GridControl = this._Grid;
            this._GridView.Name = "_GridView";
            this._GridView.OptionsBehavior.Editable = false;
            this._GridView.OptionsBehavior.FocusLeaveOnTab = true;
            this._GridView.OptionsCustomization.AllowColumnMoving = false;
            this._GridView.OptionsCustomization.AllowGroup = false;
            this._GridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._GridView.OptionsDetail.EnableMasterViewMode = false;
            this._GridView.OptionsDetail.ShowDetailTabs = false;
            this._GridView.OptionsFind.AllowFindPanel = false;
            this._GridView.OptionsMenu.EnableColumnMenu = false;
            this._GridView.OptionsMenu.EnableFooterMenu = false;
            this._GridView.OptionsMenu.EnableGroupPanelMenu = false;
            this._GridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this._GridView.OptionsMenu.ShowAutoFilterRowItem = false;
            this._GridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this._GridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this._GridView.OptionsMenu.ShowSplitItem = false;
            this._GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._GridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this._GridView.OptionsView.BestFitMaxRowCount = 100;
            this._GridView.OptionsView.ColumnAutoWidth = false;
            this._GridView.OptionsView.ShowColumnHeaders = false;
            this._GridView.OptionsView.ShowDetailButtons = false;
            this._GridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this._GridView.OptionsView.ShowGroupPanel = false;
            this._GridView.OptionsView.ShowIndicator = false;
            this._GridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this._GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.pFocusedRowChanged);
            // 
            // ColumnOrder
            // 
            this.ColumnOrder.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this.ColumnOrder.AppearanceCell.ForeColor = System.Drawing.Color.Red;
            this.ColumnOrder.AppearanceCell.Options.UseFont = true;
            this.ColumnOrder.AppearanceCell.Options.UseForeColor = true;
            this.ColumnOrder.Caption = "Order";
            this.ColumnOrder.FieldName = "Location";
            this.ColumnOrder.Name = "ColumnOrder";
            this.ColumnOrder.Visible = true;
            this.ColumnOrder.VisibleIndex = 1;
            // 
            // ColumnStart
            // 
            this.ColumnStart.Caption = "Datum";
            this.ColumnStart.DisplayFormat.FormatString = "ddd, dd.MM.yyyy";
            this.ColumnStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ColumnStart.FieldName = "Start";
            this.ColumnStart.Name = "ColumnStart";
            this.ColumnStart.Visible = true;
            this.ColumnStart.VisibleIndex = 2;
            // 
            // ColumnTime
            // 
            this.ColumnTime.Caption = "Uhrzeit";
            this.ColumnTime.FieldName = "Time";
            this.ColumnTime.Name = "ColumnTime";
            this.ColumnTime.Visible = true;
            this.ColumnTime.VisibleIndex = 3;
            // 
            // _PanelCaption
            // 
            this._PanelCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelCaption.Controls.Add(this._LabelCaption);
            this._PanelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this._PanelCaption.Location = new System.Drawing.Point(40, 0);
            this._PanelCaption.Name = "_PanelCaption";
            this._PanelCaption.Size = new System.Drawing.Size(394, 30);
            this._PanelCaption.TabIndex = 6;
            // 
            // _LabelCaption
            // 
            this._LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this._LabelCaption.Appearance.Options.UseFont = true;
            this._LabelCaption.Appearance.Options.UseTextOptions = true;
            this._LabelCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._LabelCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this._LabelCaption.AutoEllipsis = true;
            this._LabelCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this._LabelCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LabelCaption.Location = new System.Drawing.Point(0, 0);
            this._LabelCaption.Name = "_LabelCaption";
            this._LabelCaption.Size = new System.Drawing.Size(394, 30);
            this._LabelCaption.TabIndex = 9;
            this._LabelCaption.Text = "dd.mm - dd.mm";
            // 
            // AppointmentSeriesViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._Grid);
            this.Controls.Add(this._StandaloneBarDockControl);
            this.Controls.Add(this._PanelCaption);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AppointmentSeriesViewer";
            this.Padding = new System.Windows.Forms.Padding(40, 0, 40, 0);
            this.Size = new System.Drawing.Size(474, 492);
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelCaption)).EndInit();
            this._PanelCaption.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
    #region Field-Deklarations

    /// <summary>
    /// Passed into the selection subscription and as context of outgoing selection messages.
    /// </summary>
    private Control _Owner;

    private BarManager _BarManager;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private Bar _SerienToolBar;
    private StandaloneBarDockControl _StandaloneBarDockControl;
    private BarButtonItem _BarButtonBehandlung;
    private GridControl _Grid;
    private GridView _GridView;
    private GridColumn ColumnOrder;
    private GridColumn ColumnStart;
    private GridColumn ColumnTime;
    private PanelControl _PanelCaption;
    private LabelControl _LabelCaption;
    private BarButtonItem _BarButtonEmailAttach;
    private BarButtonItem _BarButtonFastPrint;
    private BarButtonItem _BarButtonDeleteSerie;
    private GridColumn ColumnStatus;
    private BarButtonItem _BarButtonDeleteTermin;

    /// <summary>
    /// Guards pDispose against running twice.
    /// </summary>
    private bool _Disposed = false;
    // Verhindert Endlos-Schleifen zwischen Grid und MsgForMe
    bool _IsGridDataSourceChanging = false;
    /// <summary>
    /// True only while pSelectedAppointmentChanged broadcasts a grid selection.
    /// </summary>
    bool _IsGridSelectionChanging = false;
    #endregion

    #region Components
    private System.ComponentModel.IContainer components = null;
    #endregion
  }
}
