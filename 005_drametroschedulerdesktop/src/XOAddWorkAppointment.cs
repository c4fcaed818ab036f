/*
 * A WinForms user control for entering a new appointment: the user picks a therapist, a room, one
 * or more patients and a subject, and each change is checked against the appointments already in
 * the scheduler. The scheduler and the appointment are fetched lazily by distributing a message
 * and reading the answer from it, and an XOAddAppointmentController collects the edits until Save
 * applies them. Every editor handler re-runs IsValid, which stores its check results in
 * _TerminCheckResults. pShowFlyoutInfos reads those stored results, so it must run right after
 * IsValid to show the current conflicts in a red flyout panel.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using DevExpress.XtraScheduler;
using DevExpress.XtraEditors.Controls;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Utils.Design;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using drametro.ctrl;
using System.Drawing;
using DevExpress.XtraEditors.DXErrorProvider;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;

    public class XOAddWorkAppointment : BaseControl
    {
        /// <summary>
        /// Holds the edits until Save. It is null when no appointment could be obtained, and every
        /// handler and Save return early in that case.
        /// </summary>
        private XOAddAppointmentController _Controller;
        private DevExpress.XtraScheduler.SchedulerControl _SchedulerControl;
        private DevExpress.XtraScheduler.Appointment _Appointment;

        /// <summary>
        /// Results of the most recent IsValid run. The flyout text is built from these, not from a
        /// fresh check.
        /// </summary>
        AppointmentCheckResults _TerminCheckResults;
        /// <summary>
        /// Auto-hide timer for the flyout. A new one is created on each show.
        /// </summary>
        private OneTickTimer _FlyOutTimer;

        public XOAddWorkAppointment()
        {
            InitializeComponent();

            // In the designer, the message lookups and data loading done by pInitializeXO are
            // skipped.
            if (DesignTimeTools.IsDesignMode)
                return;

            pInitializeXO();
        }

        /// <summary>
        /// Called from Dispose after the designer components are released. It drops the references
        /// and then calls base.Dispose itself.
        /// </summary>
        private void pDispose(bool disposing)
        {
            _SchedulerControl = null;
            _Appointment = null;
            _Controller = null;

            base.Dispose(disposing);
        }


        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();

            // The focus is set by a one-shot timer 100 ms later rather than directly, so it
            // happens after this handler has returned.
            new OneTickTimer(100, () =>
            {
                _PatientList.FocusAutoFilterRow();
            });
        }

        /// <summary>
        /// ResourceEditors mit den möglichen Ressourcen füllen + Delegaten für Ereignisse einrichten
        /// </summary>
        void pInitializeXO()
        { 
            ResourceComboBoxInitializer.LoadTherapistResources(_Therapist.Properties);
            ResourceComboBoxInitializer.LoadRoomResources(_Room.Properties);

            // Reading Appointment triggers its lazy lookup, which in turn reads SchedulerControl.
            // If no appointment comes back, the controller stays null and none of the editors are
            // wired.
            pCreateController(Appointment);
            if (_Controller == null)
                return;

            pInitializeResourcen();
            // Loads the patient list for the therapist's Guid; the Guid is null when no therapist
            // is set.
            _PatientList.LoadAndRefreshDataView(_Controller?.GetTherapist()?.Guid);

            pDelegatePopUpControls();
            pDelegateEditors();

            pInitializePatientList();

            pInitializeFlyoutPanel();

            // The caption comes last because it reads the patient selection and the appointment,
            // both of which are ready by now.
            pSetCaption();
        }

        void pCreateController(Appointment value)
        {
            if(value == null)
            {
                _Controller = null;
            }
            else _Controller = new XOAddAppointmentController(SchedulerControl, value);
        }

        /// <summary>
        /// Therapeut und Raum setzen
        /// </summary>
        void pInitializeResourcen()
        {
            // One resource comes from the controller and is locked by disabling its editor. The
            // other is derived by DefaultOrAvailableResource from the appointment and the storage,
            // then written back to the controller so that the editors and the controller agree.
            LCResource therapist = _Controller.GetTherapist();
            if (therapist != null)
            {
                _Therapist.EditValue = therapist;
                _Therapist.Enabled = false;

                DefaultOrAvailableResource work = new DefaultOrAvailableResource(therapist, Appointment, SchedulerControl.Storage);

                _Room.EditValue = work.SecondResource;
                _Controller.SetRoom((LCResource)_Room.EditValue);
            }
            else
            {
                LCResource room = _Controller.GetRoom();
                _Room.EditValue = room;
                _Room.Enabled = false;

                DefaultOrAvailableResource work = new DefaultOrAvailableResource(room, Appointment, SchedulerControl.Storage);
                _Therapist.EditValue = work.SecondResource;
                _Controller.SetTherapist((LCResource)_Therapist.EditValue);
            }
        }

        /// <summary>
        /// Builds HTML-tagged text for the caption label, which has AllowHtmlString set. A same-day
        /// appointment shows the abbreviated weekday, the date as d.M.yyyy, and the start and end
        /// short times. Any other appointment shows the short date and time for both start and end.
        /// </summary>
        void pSetCaption()
        {
            string patientName = "";
            // Only the first selected patient is named, in blue and followed by a colon.
            if (_PatientList.Selection.Count > 0)
                patientName = "<color=blue>" + _PatientList.GetPatientName(_PatientList.Selection[0]) + ":</color>   ";
            if (_Appointment.SameDay)
                _LabelCaption.Text = string.Format("{0}{1:ddd, d.M.yyyy}   {2} - {3}",
                    patientName,
                    _Appointment.Start,
                    _Appointment.Start.ToShortTimeString(),
                    _Appointment.End.ToShortTimeString());
            else
                _LabelCaption.Text = patientName 
                    + _Appointment.Start.ToShortDateString() + " " + _Appointment.Start.ToShortTimeString()
                    + " - " + _Appointment.End.ToShortDateString() + " " + _Appointment.End.ToShortTimeString();

        }

        /// <summary>
        /// Lazily asked for with MsgSharedMainScheduler. If the reply carries no scheduler, the
        /// next read asks again.
        /// </summary>
        public DevExpress.XtraScheduler.SchedulerControl SchedulerControl
        {
            get
            {
                if (_SchedulerControl == null)
                {
                    var msg = new MsgSharedMainScheduler();
                    DistributeMsg(msg);
                    _SchedulerControl = msg.Scheduler;
                }
                return _SchedulerControl;
            }
        }

        /// <summary>
        /// Lazily asked for with a message that carries the scheduler, so reading this may also
        /// fetch the scheduler. A null answer is not cached, so the lookup repeats on the next
        /// read.
        /// </summary>
        public DevExpress.XtraScheduler.Appointment Appointment
        {
            get
            {
                if (_Appointment == null)
                {
                    var msg = new MsgNewAppointmentSelection(SchedulerControl) { };
                    DistributeMsg(msg);
                    _Appointment = msg.NewAppointment;
                }


                return _Appointment;
            }

        }

        void pInitializePatientList()
        {
            _PatientList.ButtonAddPatientCaption = "Neuer Patiententermin";
            // Creating a patient from the list raises SaveAndExit; the event args are not used.
            _PatientList.NewPatientCreated += (e) => pNewPatientCreated(e);
        }

        void pDelegateEditors()
        {
            _Therapist.EditValueChanged += (s, e) =>
            {
                if (_Controller == null)
                    return;

                // Only a valid combination is pushed to the controller. Otherwise the editor keeps
                // the new value, and the flyout lists the failed checks. The caption and
                // EditValueChanged update in both cases.
                if (IsValid)
                {
                    _Controller.SetTherapist((LCResource)_Therapist.EditValue);
                    _PatientList.LoadAndRefreshDataView(_Controller?.GetTherapist()?.Guid);
                }
                else pShowFlyoutInfos();

                pSetCaption(); EditValueChanged?.Invoke(this, EventArgs.Empty);
            };

            _Room.EditValueChanged += (s, e) =>
            {
                if (_Controller == null)
                    return;

                if (IsValid)
                    _Controller.SetRoom((LCResource)_Room.EditValue);
                else pShowFlyoutInfos();

                pSetCaption(); EditValueChanged?.Invoke(this, EventArgs.Empty);
            };

            _PatientList.SelectionChanged += (s, e) =>
            {
                if (_Controller == null)
                    return;
                // Stores the current selection in the controller as a comma-joined string.
                _Controller.PatientIds = _PatientList.Selection.Join(",");

                // With no patient selected, IsValid is always false, so this guard keeps clearing
                // the selection from popping up the flyout.
                if (!string.IsNullOrEmpty(_Controller.PatientIds) && !IsValid)
                    pShowFlyoutInfos();

                pSetCaption();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            };

            _Subject.EditValueChanged += (s, e) =>
            {
                if (_Controller == null)
                    return;

                // _Subject fires in buffered mode. This comparison skips updates when the text has
                // not actually changed.
                if (_Controller.Subject == _Subject.Text)
                    return;

                _Controller.Subject = _Subject.Text;
                pSetCaption();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>
        /// Raised after any editor change, whether or not the result is valid.
        /// </summary>
        public event EventHandler EditValueChanged;

        /// <summary>
        /// Termin speichern wenn gewünscht
        /// </summary>
        public void Save()
        {
            // Nothing happens without a controller. After applying, a message asks for the stored
            // appointment to be selected in the scheduler.
            if (_Controller != null)
            {
                _Controller.ApplyChanges();

                DistributeMsg(new MsgAppointmentSelected(this, _SchedulerControl) { AppointmentToSelect = _Appointment });
            }
        }

        void pNewPatientCreated(NewPatientCreatedEventArgs e)
        {
            SaveAndExit?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SaveAndExit;

        #region Prüfung
        /// <summary>
        /// Runs the full appointment check on every read and stores the results as a side effect.
        /// The result is true only if no result has InValid severity and at least one patient is
        /// selected. Both resource editors must hold an LCResource, because their EditValue is cast
        /// directly.
        /// </summary>
        public bool IsValid
        {
            get
            {
                AppointmentCheckInterval appmtList = pGetAppmtListToProofAgainst(Appointment);
                Guid? npGuid = default(Guid?);
                // Only the first selected patient is checked. It is looked up by Oid in the global
                // session, and npGuid stays null if none is found.
                if (_PatientList.Selection != null && _PatientList.Selection.Count > 0)
                    npGuid = LCDBConnection.GlobalSession.FindObject<LCPatient>(new BinaryOperator("Oid", _PatientList.Selection[0], BinaryOperatorType.Equal))?.NaturalPersonGuid;

                _TerminCheckResults =
                   AppointmentCheckPoint.TK
                   .CheckThis(
                       appmtList,
                       AppointmentType.Normal,
                       AppointmentCheckType.New,
                       therapistOid: ((LCResource)_Therapist.EditValue).LCTherapistOid,
                       roomOid: ((LCResource)_Room.EditValue).LCRoomOid,
                       naturalPersonGuid: npGuid,
                       ignoreOid: -1,
                       status: AppointmentStatus.E_Termin_erfasst
                   );

                AppointmentCheckInfo info =
                    new AppointmentCheckInfo(_TerminCheckResults, _Appointment);

                return (
                    info.Severity != ValidationSeverity.InValid
                    &&
                    _PatientList.Selection.Count > 0
                );
            }
        }

        /// <summary>
        /// Builds the set to check against from the scheduler storage and the appointment being
        /// created.
        /// </summary>
        AppointmentCheckInterval pGetAppmtListToProofAgainst(Appointment edition)
        {
            return new AppointmentCheckInterval(SchedulerControl.Storage, edition);
        }
        #endregion

        #region Flyout Panel
        void pInitializeFlyoutPanel()
        {
            // The flyout drops from the top and slides horizontally. Its content is shown as white
            // text on red.
            _HorizFlyoutPanel.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Top;
            _HorizFlyoutPanel.Options.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.SlideHorizontal;
            FlyOutPanelContent.Visible = true;
            FlyOutPanelContent.BorderStyle = BorderStyles.NoBorder;
            FlyOutPanelContent.Appearance.BackColor = Color.Red;
            FlyOutPanelContent.Appearance.ForeColor = Color.White;
            FlyOutPanelContent.Appearance.Options.UseBackColor = FlyOutPanelContent.Appearance.Options.UseForeColor = true;

            FlyOutPanelContent.ChangeTextAlignment(DevExpress.Utils.HorzAlignment.Center);

            // Once shown, the popup form is made 80 % opaque.
            _HorizFlyoutPanel.Shown += (s, e) =>
            {
                var info = (s as DevExpress.Utils.FlyoutPanel).GetCurrentObjectInfo();
                if (info != null) info.Form.Opacity = 0.8;
            };

            // The content is docked at the bottom, so the panel height follows the content height
            // to show exactly the message.
            FlyOutPanelContent.Resize += (s, e) =>
            {
                _HorizFlyoutPanel.Height = FlyOutPanelContent.Height;
            };

            _HorizFlyoutPanel.Options.CloseOnOuterClick = true;

            // Clicking the message hides it; clicking outside also closes it through
            // CloseOnOuterClick.
            FlyOutPanelContent.Click += (s, e) =>
            {
                pHideFlyoutInfos();
            };
        }

        /// <summary>
        /// Replaces any earlier auto-hide timer with a new 8000 ms one before showing the popup.
        /// </summary>
        void pShowFlyoutInfos()
        {
            if (_FlyOutTimer != null)
                _FlyOutTimer.Dispose();
            _FlyOutTimer = new OneTickTimer(8000, pHideFlyoutInfos);

            string text = "";
            // A "no patient" line comes first, followed by one line per check message from the
            // stored results.
            if (_PatientList.Selection.Count == 0)
                text = "Kein Patient ausgewählt" + Environment.NewLine;
            text += new AppointmentCheckInfo(_TerminCheckResults, _Appointment)
                .Join(Environment.NewLine);
            FlyOutPanelContent.Text = text;
            _HorizFlyoutPanel.ShowPopup();
        }

        void pHideFlyoutInfos()
        {
            // HidePopup is called only while the panel is visible, so timer and click hides are
            // harmless when the panel is already closed.
            if (_HorizFlyoutPanel.Visible)
                _HorizFlyoutPanel.HidePopup();
        }

        #endregion Flyout Panel

        /// <summary>
        /// True while the therapist or room drop-down is open. It is set by their Popup and CloseUp
        /// events.
        /// </summary>
        public bool IsPopUpOpen { get; private set; } = false;

        #region Delegates für PopUp
        void pDelegatePopUpControls()
        {
            _Therapist.Popup += (s, e) => { IsPopUpOpen = true; };
            _Room.Popup += (s, e) => { IsPopUpOpen = true; };

            _Therapist.CloseUp += (s, e) => { IsPopUpOpen = false; };
            _Room.CloseUp += (s, e) => { IsPopUpOpen = false; };
        }

        #endregion Delegates für PopUp

        #region Component Designer generated code
        private DevExpress.XtraEditors.PanelControl _PanelEditor;
        private DevExpress.XtraLayout.LayoutControl _LayoutControl;
        private DevExpress.XtraEditors.LabelControl _LabelCaption;
        private DevExpress.XtraEditors.MemoEdit _Subject;
        private DevExpress.XtraEditors.ImageComboBoxEdit _Room;
        private DevExpress.XtraEditors.ImageComboBoxEdit _Therapist;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem _SubjectCaption;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private PatientList _PatientList;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.Utils.FlyoutPanel _HorizFlyoutPanel;
        private AppointmentInfoPanelControl FlyOutPanelContent;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released first; pDispose then clears the fields and
            // calls base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            pDispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._PanelEditor = new DevExpress.XtraEditors.PanelControl();
            this._LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this._PatientList = new drametro.scheduler.desktop.PatientList();
            this._LabelCaption = new DevExpress.XtraEditors.LabelControl();
            this._Subject = new DevExpress.XtraEditors.MemoEdit();
            this._Room = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this._Therapist = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this._SubjectCaption = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this._HorizFlyoutPanel = new DevExpress.Utils.FlyoutPanel();
            this.FlyOutPanelContent = new drametro.scheduler.desktop.AppointmentInfoPanelControl();

            ((System.ComponentModel.ISupportInitialize)(this._PanelEditor)).BeginInit();
            this._PanelEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._LayoutControl)).BeginInit();
            this._LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Subject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Room.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Therapist.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SubjectCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._HorizFlyoutPanel)).BeginInit();
            this._HorizFlyoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlyOutPanelContent)).BeginInit();
            this.SuspendLayout();
            // 
            // _PanelEditor
            // 
            this._PanelEditor.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelEditor.Controls.Add(this._LayoutControl);
            this._PanelEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PanelEditor.Location = new System.Drawing.Point(0, 0);
            this._PanelEditor.Name = "_PanelEditor";
            this._PanelEditor.Size = new System.Drawing.Size(774, 520);
            this._PanelEditor.TabIndex = 3;
            // 
            // _LayoutControl
            // 
            this._LayoutControl.Controls.Add(this._PatientList);
            this._LayoutControl.Controls.Add(this._LabelCaption);
            this._LayoutControl.Controls.Add(this._Subject);
            this._LayoutControl.Controls.Add(this._Room);
            this._LayoutControl.Controls.Add(this._Therapist);
            this._LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._LayoutControl.Location = new System.Drawing.Point(0, 0);
            this._LayoutControl.Name = "_LayoutControl";
            this._LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1146, 346, 351, 350);
            this._LayoutControl.Root = this.layoutControlGroup3;
            this._LayoutControl.Size = new System.Drawing.Size(774, 520);
            this._LayoutControl.TabIndex = 1;
            this._LayoutControl.Text = "layoutControl1";
            // 
            // _PatientList
            // 
            this._PatientList.HideSelectionRow = false;
            this._PatientList.Location = new System.Drawing.Point(12, 168);
            this._PatientList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._PatientList.Name = "_PatientList";
            this._PatientList.Size = new System.Drawing.Size(750, 340);
            this._PatientList.TabIndex = 0;
            // 
            // _LabelCaption
            // 
            this._LabelCaption.AllowHtmlString = true;
            this._LabelCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            this._LabelCaption.Appearance.Options.UseFont = true;
            this._LabelCaption.Appearance.Options.UseTextOptions = true;
            this._LabelCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._LabelCaption.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this._LabelCaption.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this._LabelCaption.AutoEllipsis = true;
            this._LabelCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._LabelCaption.Location = new System.Drawing.Point(12, 129);
            this._LabelCaption.Name = "_LabelCaption";
            this._LabelCaption.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._LabelCaption.Size = new System.Drawing.Size(750, 16);
            this._LabelCaption.StyleController = this._LayoutControl;
            this._LabelCaption.TabIndex = 8;
            this._LabelCaption.Text = "Caption";
            // 
            // _Subject
            // 
            this._Subject.Location = new System.Drawing.Point(302, 31);
            this._Subject.Name = "_Subject";
            this._Subject.Properties.AllowMouseWheel = false;
            this._Subject.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this._Subject.Size = new System.Drawing.Size(460, 49);
            this._Subject.StyleController = this._LayoutControl;
            this._Subject.TabIndex = 4;
            // 
            // _Room
            // 
            this._Room.Location = new System.Drawing.Point(107, 58);
            this._Room.Name = "_Room";
            this._Room.Properties.AllowMouseWheel = false;
            this._Room.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this._Room.Size = new System.Drawing.Size(173, 22);
            this._Room.StyleController = this._LayoutControl;
            this._Room.TabIndex = 1;
            // 
            // _Therapist
            // 
            this._Therapist.Location = new System.Drawing.Point(107, 32);
            this._Therapist.Name = "_Therapist";
            this._Therapist.Properties.AllowMouseWheel = false;
            this._Therapist.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this._Therapist.Size = new System.Drawing.Size(173, 22);
            this._Therapist.StyleController = this._LayoutControl;
            this._Therapist.TabIndex = 0;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = "Root";
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3,
            this._SubjectCaption,
            this.emptySpaceItem2,
            this.emptySpaceItem3,
            this.layoutControlItem4,
            this.layoutControlItem1,
            this.simpleLabelItem1,
            this.emptySpaceItem1});
            this.layoutControlGroup3.Name = "Root";
            this.layoutControlGroup3.Size = new System.Drawing.Size(774, 520);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem2.Control = this._Therapist;
            this.layoutControlItem2.CustomizationFormText = "Therapeut:";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 20);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(272, 26);
            this.layoutControlItem2.Text = "Therapeut:";
            this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(90, 16);
            this.layoutControlItem2.TextToControlDistance = 5;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this._Room;
            this.layoutControlItem3.CustomizationFormText = "Raum:";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 46);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(272, 26);
            this.layoutControlItem3.Text = "Raum:";
            this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(90, 16);
            this.layoutControlItem3.TextToControlDistance = 5;
            // 
            // _SubjectCaption
            // 
            this._SubjectCaption.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SubjectCaption.AppearanceItemCaption.Options.UseFont = true;
            this._SubjectCaption.Control = this._Subject;
            this._SubjectCaption.CustomizationFormText = "Caption";
            this._SubjectCaption.Location = new System.Drawing.Point(290, 0);
            this._SubjectCaption.MaxSize = new System.Drawing.Size(0, 72);
            this._SubjectCaption.MinSize = new System.Drawing.Size(80, 72);
            this._SubjectCaption.Name = "BetreffCaption";
            this._SubjectCaption.Size = new System.Drawing.Size(464, 72);
            this._SubjectCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this._SubjectCaption.Text = "Betreff:";
            this._SubjectCaption.TextLocation = DevExpress.Utils.Locations.Top;
            this._SubjectCaption.TextSize = new System.Drawing.Size(119, 16);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(272, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(18, 72);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem3";
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(12, 12);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(272, 20);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this._PatientList;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 137);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(754, 363);
            this.layoutControlItem4.Text = " ";
            this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(119, 16);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this._LabelCaption;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 117);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(754, 20);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.CustomizationFormText = "Termin erstellen für:";
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 97);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            this.simpleLabelItem1.Size = new System.Drawing.Size(754, 20);
            this.simpleLabelItem1.Text = "Termin erstellen für:";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(119, 16);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 72);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 6);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(754, 25);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // _HorizFlyoutPanel
            // 
            this._HorizFlyoutPanel.Appearance.Options.UseBackColor = true;
            this._HorizFlyoutPanel.Controls.Add(this.FlyOutPanelContent);
            this._HorizFlyoutPanel.Location = new System.Drawing.Point(293, 224);
            this._HorizFlyoutPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this._HorizFlyoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this._HorizFlyoutPanel.Name = "_HorizFlyoutPanel";
            this._HorizFlyoutPanel.OwnerControl = this;
            this._HorizFlyoutPanel.Size = new System.Drawing.Size(188, 73);
            this._HorizFlyoutPanel.TabIndex = 4;
            this._HorizFlyoutPanel.TabStop = false;
            // 
            // FlyOutPanelContent
            // 
            this.FlyOutPanelContent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FlyOutPanelContent.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FlyOutPanelContent.Location = new System.Drawing.Point(0, 57);
            this.FlyOutPanelContent.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.FlyOutPanelContent.LookAndFeel.UseDefaultLookAndFeel = false;
            this.FlyOutPanelContent.Name = "FlyOutPanelContent";
            this.FlyOutPanelContent.Size = new System.Drawing.Size(188, 16);
            this.FlyOutPanelContent.TabIndex = 3;

            //
            // XOAddWorkAppointment
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._HorizFlyoutPanel);
            this.Controls.Add(this._PanelEditor);
            this.Name = "XOAddWorkAppointment";
            this.Size = new System.Drawing.Size(774, 520);
            ((System.ComponentModel.ISupportInitialize)(this._PanelEditor)).EndInit();
            this._PanelEditor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._LayoutControl)).EndInit();
            this._LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._Subject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Room.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Therapist.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SubjectCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._HorizFlyoutPanel)).EndInit();
            this._HorizFlyoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlyOutPanelContent)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
