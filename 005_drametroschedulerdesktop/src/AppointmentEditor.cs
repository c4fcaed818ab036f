/*
 * Shows one scheduler appointment in a side panel and lets the user edit its subject, therapist,
 * room and status, with a toolbar and previous/next navigation. InitializeEditor must run after
 * construction: it sets Owner, and the message subscription that delivers MsgAppointmentSelected
 * is only built when Owner is set. Assigning Appointment fills the editors through pUpdateEditors,
 * which holds the SuspendUpdate counter so its own value changes are ignored. User edits flow back
 * into the appointment under _InLoopChanges, which keeps the storage's change echo from reloading
 * the editors. A failed check or permission test restores the editors from _AppointmentCopy and
 * may show a flyout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraScheduler.UI;
using DevExpress.XtraScheduler;
using DevExpress.Utils;

using drametro.ctrl;
using drametro.helper;
using drametro.repository;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;

    /// <summary>
    /// Editor für Appointments: Bereitstellung für die rechte Spalte im Frame
    /// </summary>
    internal class AppointmentEditor : BaseControl
    {
        /// <summary>
        /// Snapshot of therapist, room and status, taken whenever a different appointment is
        /// assigned; pRollbackChanges restores the editors from it.
        /// </summary>
        private AppointmentCopy _AppointmentCopy;
        private Appointment _Appointment;
        /// <summary>
        /// Nesting counter: while it is above zero, the EditValueChanged handlers and
        /// pAppointmentsChanged ignore changes, so editors can be filled from code without writing
        /// back.
        /// </summary>
        private int _SuspendUpdateCount;
        /// <summary>
        /// True while a handler writes an editor value into the appointment, so the storage's
        /// AppointmentsChanged echo does not reload the editors in the middle of that write.
        /// </summary>
        private bool _InLoopChanges;

        /// <summary>
        /// Holds the timer created by pShowFlyoutInfos; the previous one is disposed before a new
        /// one replaces it.
        /// </summary>
        private OneTickTimer _FlyOutTimer;

        private BarManager _BarManager;

        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar _ToolBar;
        private DevExpress.XtraBars.StandaloneBarDockControl _StandaloneBarDockControl;
        private DevExpress.XtraBars.BarButtonItem _BarButtonPatient;
        private DevExpress.XtraBars.BarButtonItem _BarButtonDelete;

        private MemoEdit _Subject;

        private PanelControl _PanelAppointmentProperties;

        private DevExpress.Utils.FlyoutPanel HorizFlyoutPanel;
        private AppointmentInfoPanelControl FlyOutPanelContent;
        private ImageComboBoxEdit _Therapist;
        private ImageComboBoxEdit _Room;
        private AppointmentStatusEdit _Status;

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;

        private DevExpress.XtraEditors.PanelControl _PanelSubjectMemo;

        /// <summary>
        /// True during previous/next navigation; the Appointment setter ignores every assignment
        /// while it is set.
        /// </summary>
        bool _IsForBackwardAction = false;

        private BarButtonItem _BarButtonCopy;
        private BarButtonItem _BarButtonTask;
        private BarButtonItem _BarButtonAllAppmts;
        private BarButtonItem _BarButtonIsFirst;

        private ForBackwardButton _ForBackwardButton;

        /// <summary>
        /// True while pUpdateToolBar sets the IsFirst button's state; if that raises ItemClick, the
        /// handler ignores it and writes nothing to the appointment.
        /// </summary>
        private bool _IsToolBarUpdating = false;

        private System.ComponentModel.IContainer components = null;


        public AppointmentEditor()
            : base()
        {
            InitializeComponent();

            // In the designer only the layout is built; the handlers and toolbar icons below need
            // runtime services.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode)
                return;


            this._Therapist.Visible = this._Room.Visible = this._Status.Visible = true;

            // Handlers are attached once here. Each one returns early while _Appointment is null,
            // so they do nothing before an appointment is selected.
            pDelegateEditors();
            pInitializeFlyoutPanel();

            pInitializeToolBar();
            // With no appointment, LCAppointment is null, so this disables every toolbar button.
            pUpdateToolBar();
        }


        /// <summary>
        /// The frame passed to InitializeEditor. It is the subscription source in MsgSubscription
        /// and the target of the selection message sent after navigation.
        /// </summary>
        public Control Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Für den Editor von Appointments ist das Containerobjekt der Frame.
        /// Damit stehen sämtliche benötigten Informationen aus der MessagingWelt zur Verfügung.
        /// </summary>
        public void InitializeEditor(Control owner)
        {
            // Must be set before SubscribeThis, because MsgSubscription reads Owner to decide
            // whether to register for MsgAppointmentSelected.
            this.Owner = owner;

            //Raumliste initialisieren
            ResourceComboBoxInitializer.LoadRoomResources(this._Room.Properties, null);

            // Attaches the Forward/Backward handlers; calling InitializeEditor a second time would
            // attach them and the storage handlers again.
            pInitializeNavigationButtons();

            // No appointment is assigned yet, so the handlers return early and the editors are
            // only cleared.
            pClearAndDisableAllEditors();
            this.SubscribeThis();

            // AppointmentStatus - einrichten
            this._Status.Storage = SchedulerMinister.TK.Storage;

            // When the shown appointment is removed from storage, setting Appointment to null
            // clears and hides the editor through pUpdateEditors.
            SchedulerMinister.TK.Storage.Appointments.ObjectDeleted += (s, e) =>
            {
                if (e.Object.Equals(_Appointment))
                    this.Appointment = null;
            };

            // Picks up changes made elsewhere, such as dragging the appointment in the calendar;
            // see pAppointmentsChanged for the filter.
            SchedulerMinister.TK.Storage.AppointmentsChanged += new PersistentObjectsEventHandler(pAppointmentsChanged);
        }

        protected AppointmentStorage Appointments
        {
            get
            {
                return SchedulerMinister.TK.Storage.Appointments;
            }
        }

        /// <summary>
        /// Gives the toolbar and its dock control the control's own back color after a
        /// look-and-feel change, so the bar blends into the panel.
        /// </summary>
        protected override void LookAndFeelStyleChanged()
        {
            this._ToolBar.Appearance.BackColor = this.BackColor;
            this._ToolBar.Appearance.Options.UseBackColor = true;
            this._StandaloneBarDockControl.Appearance.BackColor = this.BackColor;
            this._StandaloneBarDockControl.Appearance.Options.UseBackColor = true;
        }

        /// <summary>
        /// Dieser Termin ist in Bearbeitung.
        /// Bei einer Plagiatmitteilung wird der Termin gesetzt,
        /// das Formular kann in einen bearbeitbaren Zustand versetzt werden.
        /// </summary>
        public Appointment Appointment
        {
            get { return this._Appointment; }
            private set
            {
                // Navigation assigns the appointment itself in pSendMsgAppointmentSelected; this
                // guard blocks the echoed selection message meanwhile.
                if (this._IsForBackwardAction)
                    return;

                // Selecting the same appointment again keeps the snapshot and editor state as they
                // are.
                if (this._Appointment == value)
                    return;

                this._Appointment = value;
                this._AppointmentCopy = new AppointmentCopy(value);

                /// Appointment soll editiert werden können, aber Editor muss nicht für alle
                /// im Calendar möglichen Appointments sichbar sein - etwa für Sperrungen oder Feiertage ...
                if (this._Appointment != null)
                {
                    // Permissions come from the LC source object; without one, both flags are
                    // false and the whole control is disabled.
                    var isWritable = LCAppointment != null && LCAppointment.IsWritableByCurrentUser;
                    var isReadable = LCAppointment != null && LCAppointment.IsReadableByCurrentUser;
                    this.Enabled = value != null && isWritable;

                    // The therapist list is rebuilt for each appointment: writable therapists if
                    // the user may write, readable ones if only read, otherwise it stays empty.
                    this._Therapist.Properties.Items.Clear();
                    if(isWritable)
                        ResourceComboBoxInitializer.LoadTherapistResources(this._Therapist.Properties, null, PermissionType.Writeable);
                    else if(isReadable)
                        ResourceComboBoxInitializer.LoadTherapistResources(this._Therapist.Properties, null, PermissionType.Readable);
                }
                // Also runs for null, which clears the editors and hides the control.
                pUpdateEditors();
            }
        }

        public LCAppointment LCAppointment
        {
            get
            {
                if (this._Appointment == null)
                    return null;
                // The storage resolves the scheduler appointment to its source object; the as-cast
                // gives null for other source types such as holidays.
                return this._Appointment.GetSourceObject(SchedulerMinister.TK.Storage) as LCAppointment;
            }
        }

        #region Loop discovery
        private void pAppointmentsChanged(object sender, PersistentObjectsEventArgs e)
        {
            // Refreshes only for changes not caused by this editor and not made while suspended.
            // Only the first changed object is compared with the shown appointment.
            if (!this.IsUpdateSuspended && !this._InLoopChanges && this._Appointment != null && e.Objects.Count > 0)
            {
                if (this._Appointment.Equals(e.Objects[0]))
                {
                    this.pUpdateEditors();
                }
            }
        }
        #endregion

        #region Update-Regionierung
        protected void SuspendUpdate()
        {
            // Each SuspendUpdate must be paired with a ResumeUpdate, usually in a finally block,
            // as pUpdateEditors and pRollbackChanges do.
            this._SuspendUpdateCount += 1;
        }

        protected void ResumeUpdate()
        {
            // The counter never goes below zero, so an extra ResumeUpdate leaves it at zero.
            if (this._SuspendUpdateCount > 0)
                this._SuspendUpdateCount -= 1;
        }

        protected bool IsUpdateSuspended
        {
            get { return (this._SuspendUpdateCount > 0); }
        }
        #endregion

        #region Appointment -> UI
        /// <summary>
        /// Generische Out-Methode: Edits bekommen ihren Wert aus der Appointment-Instanz
        /// </summary>
        private void pUpdateEditors()
        {
            // Skipped while a handler is writing back (the editors already hold the value) and
            // while the control is being disposed.
            if (this._InLoopChanges || this.Disposing || this.IsDisposed)
            {
                return;
            }

            // Suppresses the EditValueChanged handlers while the editors are filled below; the
            // finally block resumes.
            SuspendUpdate();

            try
            {
                if (this._Appointment == null)
                {
                    // The early return still runs the finally block, which refreshes the toolbar
                    // and sets Visible to false.
                    this.pClearAndDisableAllEditors();
                    this.pSetBackColor(null);
                    this.Visible = false;
                    return;
                }

                // Einrichtung für ForBackwardButton
                var myLCA = this.LCAppointment;

                var isReadable = myLCA != null && myLCA.IsReadableByCurrentUser;

                this.pSetCaption(myLCA, isReadable);

                // A user without read permission sees a placeholder text instead of the subject.
                this._Subject.EditValue = isReadable ? this._Appointment.Subject : "** Daten ausgeblendet! **\r\n** Bearbeitung nicht gestattet! **";
                // All three property editors start disabled; only the Appointment label type turns
                // them back on.
                this._Status.Enabled = this._Room.Enabled = this._Therapist.Enabled = false;

                // Termin ist ein Termin
                if (this._Appointment.LabelKey.Equals((int)AppointmentType.Appointment))
                {
                    this._Status.Enabled = this._Room.Enabled = this._Therapist.Enabled = true;

                    this._Therapist.EditValue = myLCA?.Therapist;
                    this._Room.EditValue = myLCA?.Room;

                    // The status object is looked up in the storage's status collection by the
                    // appointment's StatusKey.
                    this._Status.Status = this.Appointments.Statuses.GetById(this._Appointment.StatusKey);

                    this.pSetBackColor(AppointmentType.Appointment);
                    this.pSetPropertiesPanelVisible(AppointmentType.Appointment);
                }

                // Termin ist eine Notiz
                else if (this._Appointment.LabelKey.Equals((int)AppointmentType.Notiz))
                {
                    this._Room.EditValue = null;
                    this._Therapist.EditValue = null;
                    this._Status.EditValue = null;
                    this._Status.Enabled = this._Room.Enabled = this._Therapist.Enabled = false;

                    this.pSetBackColor(AppointmentType.Notiz);
                    this.pSetPropertiesPanelVisible(AppointmentType.Notiz);
                }
                // Termin ist eine Sperrung
                else if (this._Appointment.LabelKey.Equals((int)AppointmentType.Sperre))
                {
                    // A block belongs either to a therapist or to a room. Example: TherapistOid 7
                    // shows the therapist and clears the room; TherapistOid 0 clears the therapist
                    // and shows the room.
                    if (myLCA != null && myLCA.TherapistOid > 0)
                    {
                        this._Therapist.EditValue = myLCA.Therapist;
                        this._Room.EditValue = null;
                    }
                    else
                    {
                        this._Therapist.EditValue = null;
                        this._Room.EditValue = myLCA?.Room;
                    }
                    // Sperrungen nehmen die Style-Werte der Sperr-Item-Routine an !
                    pSetBackColor(AppointmentType.Sperre);
                    pSetPropertiesPanelVisible(AppointmentType.Sperre);
                }

            }
            finally
            {
                // Runs on every path, including the null case and exceptions, so the toolbar and
                // visibility always follow _Appointment.
                this.pUpdateToolBar();

                this.ResumeUpdate();
                this.Visible = (this._Appointment != null);
            }
        }

        private void pSetBackColor(AppointmentType? ttype = null)
        {
            if (ttype != null)
            {
                // The navigation button and both panels share the color that SchedulerMinister
                // returns for the appointment type.
                _ForBackwardButton.BackColor = _PanelSubjectMemo.BackColor = _PanelAppointmentProperties.BackColor = SchedulerMinister.TK.GetAppointmentColor((AppointmentType)ttype);
            }
            else
            {
                // Without a type, as after clearing, all three fall back to white.
                _ForBackwardButton.BackColor = _PanelSubjectMemo.BackColor = _PanelAppointmentProperties.BackColor = Color.White;
            }
        }

        private void pSetPropertiesPanelVisible(AppointmentType ttype)
        {
            // The therapist, room and status panel is shown only for patient appointments; notes
            // and blocks hide it.
            if (ttype == AppointmentType.Appointment)
            {
                _PanelAppointmentProperties.Visible = true;
            }
            else
            {
                _PanelAppointmentProperties.Visible = false;
            }
        }

        private void pClearAndDisableAllEditors()
        {
            // Empties the navigation caption and hides both arrows, because pSetCaption fills them
            // only for a selected appointment.
            _ForBackwardButton.TextLeft = _ForBackwardButton.TextRight = _ForBackwardButton.Caption = "";
            _ForBackwardButton.VisibleArrowLeft = _ForBackwardButton.VisibleArrowRight = false;

            this._Subject.EditValue = null;
            this._Therapist.EditValue = null;
            this._Room.EditValue = null;
            this._Status.EditValue = null;



            // Does not suspend updates itself: it is called inside pUpdateEditors' suspension, or
            // from InitializeEditor before any appointment exists, where the handlers return
            // early.
            this._Status.Enabled = this._Therapist.Enabled = this._Room.Enabled = false;
            pSetBackColor();
        }
        #endregion
        #region UI -> Appointment
        private void pSetCaption(LCAppointment lcAppointment, bool isReadable)
        {
            // Without an LC source object, a plain note caption is shown and navigation is
            // unavailable.
            if (lcAppointment == null)
            {
                _ForBackwardButton.Caption = "Notiz: ";
                _ForBackwardButton.TextLeft = _ForBackwardButton.TextRight = "";
                _ForBackwardButton.VisibleArrowLeft = _ForBackwardButton.VisibleArrowRight = false;
            }
            else if (lcAppointment.AppointmentType == AppointmentType.Appointment)
            {
                // Patient appointments show the patient name when readable. Each neighbor's
                // location is shown only if it is not cancelled, but the arrow appears whenever a
                // neighbor exists. Example: a cancelled previous appointment gives an empty left
                // text with a visible left arrow.
                _ForBackwardButton.Caption = isReadable ? lcAppointment.Patient.IfNull() : "Termin";
                var prev = lcAppointment.GetPrevious();
                _ForBackwardButton.TextLeft = prev != null && isReadable && !prev.IsCancelled ? prev.Location : string.Empty;
                _ForBackwardButton.VisibleArrowLeft = isReadable && prev != null;
                var next = lcAppointment.GetNext();
                _ForBackwardButton.TextRight = next != null && isReadable && !next.IsCancelled ? next.Location : string.Empty;
                _ForBackwardButton.VisibleArrowRight = isReadable && next != null;
            }
            else
            {
                // Blocks show their time span, for example "Sperre von 08:00 bis 09:30" for a
                // block from 08:00 to 09:30.
                _ForBackwardButton.Caption = (lcAppointment.AppointmentType == AppointmentType.Notiz)
                                                ? "Notiz"
                                                : string.Format("Sperre von {0:HH:mm} bis {1:HH:mm}", lcAppointment.Start, lcAppointment.End);
                _ForBackwardButton.TextLeft = _ForBackwardButton.TextRight = string.Empty;
                _ForBackwardButton.VisibleArrowLeft = _ForBackwardButton.VisibleArrowRight = false;
            }
        }

        private void pDelegateEditors()
        {
            // Every handler below returns early while no appointment is selected or while updates
            // are suspended, so changes made from code are not written back.
            _Subject.EditValueChanged += (s, e) =>
            {
                if (this._Appointment == null || this.IsUpdateSuspended)
                    return;

                try
                {
                    // Set around the write so the AppointmentsChanged echo does not reload the
                    // memo and overwrite what the user is typing.
                    this._InLoopChanges = true;
                    this._Appointment.Subject = this._Subject.Text;
                }
                finally
                {
                    this._InLoopChanges = false;
                }
            };

            _Therapist.EditValueChanged += (s, e) =>
            {
                if (this._Appointment == null || this.IsUpdateSuspended)
                    return;

                // On failure pIsValidResource has already restored the editors and shown the
                // flyout.
                if (!pIsValidResource())
                    return;

                /// Prüfung, ob ForeignTherapist die erforderlichen Permissions hat
                var perm = this.LCAppointment.LCTherapist.GetPermissionGrantedToUserGuid(((LCResource)this._Therapist.EditValue).LCTherapist.UserGuid);

                // The therapist of the current appointment must grant the chosen therapist's user
                // write permission; any other grant restores the editors from the snapshot.
                if (perm.PermissionType != PermissionType.Writeable)
                {
                    MsgBox.ShowInformation(@"Dieser Therapeut besitzt nicht die erforderlichen Rechte!");
                    _InLoopChanges = true;
                    pRollbackChanges();
                    _InLoopChanges = false;
                    return;
                }

                try
                {
                    this._InLoopChanges = true;
                    // pSetTherapist may still ask the user and roll back if the appointment would
                    // move to another therapist.
                    pSetTherapist((LCResource)this._Therapist.EditValue);
                }
                finally
                {
                    this._InLoopChanges = false;
                }
            };

            this._Room.EditValueChanged += (s, e) =>
            {
                if (this._Appointment == null || this.IsUpdateSuspended)
                    return;

                if (!this.pIsValidResource())
                    return;

                try
                {
                    this._InLoopChanges = true;
                    // pSetRoom may still ask the user and roll back if the appointment would move
                    // to another room.
                    this.pSetRoom((LCResource)this._Room.EditValue);
                }
                finally
                {
                    this._InLoopChanges = false;
                }
            };
            // The status change runs the same resource check as therapist and room, then writes
            // the selected status Id into StatusKey.
            this._Status.EditValueChanged += (s, e) =>
            {
                if (this._Appointment == null || this.IsUpdateSuspended)
                    return;

                if (!this.pIsValidResource())
                    return;

                try
                {
                    this._InLoopChanges = true;
                    this._Appointment.StatusKey = ((UserInterfaceObject)_Status.Status).Id;
                    // The caption is recomputed from the LC object after the status write.
                    var myLCA = this.LCAppointment;
                    if (myLCA != null)
                        pSetCaption(myLCA, myLCA.IsReadableByCurrentUser);
                }
                finally
                {
                    this._InLoopChanges = false;
                }
            };

        }

        private void pSetRoom(LCResource room)
        {
            // -1 means the appointment has no room resource yet; the first resource id that is a
            // room is taken.
            int rId = -1;
            foreach (int id in this._Appointment.ResourceIds)
                if (LCDBMinister.LCResources.GetLCResource(id).IsRoom)
                {
                    rId = id;
                    break;
                }

            // Moving away from an existing room needs confirmation; a true answer from
            // AskCancelMoveAppointment cancels the change and restores the editors.
            if (rId > -1 && room.Oid != rId)
            {
                if (SchedulerMinister.TK.AskCancelMoveAppointment())
                {
                    this.pRollbackChanges();
                    return;
                }
            }

            // Example: ResourceIds {12 therapist, 40 room} and room 41 chosen: after confirmation
            // 40 is removed and 41 added, giving {12, 41}.
            if (rId > -1)
                this._Appointment.ResourceIds.Remove(rId);

            if (room != null)
                this._Appointment.ResourceIds.Add(room.Oid);
        }

        private void pSetTherapist(LCResource therapist)
        {
            // -1 means the appointment has no therapist resource yet; the first resource id that
            // is a therapist is taken.
            int tId = -1;
            foreach (int id in this._Appointment.ResourceIds)
                if (LCDBMinister.LCResources.GetLCResource(id).IsTherapist)
                {
                    tId = id;
                    break;
                }

            // Reassigning to another therapist needs confirmation; a true answer cancels the
            // change and restores the editors.
            if (tId > -1 && therapist.Oid != tId)
            {
                if (SchedulerMinister.TK.AskCancelMoveAppointment())
                {
                    this.pRollbackChanges();
                    return;
                }
            }

            // The new therapist is added before the old one is removed: each change is saved, and a patient
            // appointment saved without any therapist would look for its patient at no therapist.
            if (therapist != null)
                this._Appointment.ResourceIds.Add(therapist.Oid);

            // Example: {12 therapist, 40 room} and therapist 15 chosen: adding gives {12, 40, 15},
            // and removing 12 gives {40, 15}.
            if (tId > -1)
                this._Appointment.ResourceIds.Remove(tId);
        }

        /// <summary>
        /// Die aufgesetzten Edits so überprüfen, ob sie am aktuellen Appointment passen
        /// </summary>
        /// <returns></returns>
        private bool pIsValidResource()
        {
            // Checks a Move of the appointment against the storage, using the therapist and room
            // keys currently in the editors, the patient guid and oid, and a scheduled status.
            var checkInterval = this.pGetAppmtListToProofAgainst(this._Appointment);

            //WARNING!!! hier wird nicht auf RoomOid oder TherapistOid geprüft, sondern auf die xxxOid-EntityKeys der Resource !!!
            var myLCA = this.LCAppointment;
            var checkResult = AppointmentCheckPoint.TK.CheckThis(checkInterval, AppointmentType.Appointment, AppointmentCheckType.Move,
                            ((LCResource)this._Therapist.EditValue).FK_LCResourceObj, ((LCResource)this._Room.EditValue).FK_LCResourceObj, myLCA.NaturalPersonGuid, myLCA.Oid, AppointmentStatus.Scheduled);
            var checkInfo = new AppointmentCheckInfo(checkResult, this._Appointment);

            // Only InValid blocks the change: the editors are restored and the reasons appear in
            // the flyout. Any other severity lets the change through.
            if (checkInfo.Severity == ValidationSeverity.InValid)
            {
                this.pRollbackChanges();
                this.pShowFlyoutInfos(checkResult);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wird eine Verschiebung nicht freigegeben, müssen die Kopien im Editor zurückgefüllt werden.
        /// </summary>
        private void pRollbackChanges()
        {
            // Suspended so that resetting the editors does not fire their handlers again. Only the
            // editors are reset; the appointment itself is not touched here.
            this.SuspendUpdate();
            try
            {
                this._Therapist.EditValue = LCDBMinister.LCResources.GetLCTherapistResource(this._AppointmentCopy.TherapistOid);
                this._Room.EditValue = LCDBMinister.LCResources.GetLCRoomResource(this._AppointmentCopy.RoomOid);
                this._Status.Status = this.Appointments.Statuses.GetById((int)this._AppointmentCopy.AppointmentStatus);
            }
            finally
            {
                this.ResumeUpdate();
            }
        }

        private AppointmentCheckInterval pGetAppmtListToProofAgainst(Appointment edition)
        {
            // A fresh interval is built from the storage for each check.
            return new AppointmentCheckInterval(SchedulerMinister.TK.Storage, edition);
        }

        /// <summary>
        /// Lese Beispiel:
        /// http://cyrivo.devexpress.com/Help/Interactive/XtraEditors/class_DevExpress_XtraEditors_FlyoutPanel.html
        /// </summary>
        private void pInitializeFlyoutPanel()
        {
            // The flyout drops from the top and fades in, showing white text on red above the
            // subject memo.
            this.HorizFlyoutPanel.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Top;
            this.HorizFlyoutPanel.Options.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.Fade;
            this.FlyOutPanelContent.Visible = true;
            this.FlyOutPanelContent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FlyOutPanelContent.Appearance.BackColor = Color.Red;
            this.FlyOutPanelContent.Appearance.ForeColor = Color.White;
            this.FlyOutPanelContent.Appearance.Options.UseBackColor = true;
            this.HorizFlyoutPanel.Shown += (s, e) =>
            {
                // The popup is a separate tool form; its opacity is set to 0.8 each time it opens.
                ToolFormObjectInfo objectInfo = (s as FlyoutPanel).GetCurrentObjectInfo();
                if (objectInfo != null)
                    objectInfo.Form.Opacity = 0.8;
            };
            // The flyout closes on an outside click, a click on the panel, or a mouse press on it.
            this.HorizFlyoutPanel.Options.CloseOnOuterClick = true;
            this.HorizFlyoutPanel.Click += (s, e) =>
            {
                this.pHideFlyoutInfos();
            };
            this.HorizFlyoutPanel.MouseDown += (s, e) =>
            {
                this.pHideFlyoutInfos();
            };
            this.FlyOutPanelContent.ChangeTextAlignment(DevExpress.Utils.HorzAlignment.Center);
            this.FlyOutPanelContent.Resize += (s, e) =>
                {
                    // The flyout height follows its content plus 40 pixels. Example: content 16
                    // high gives a flyout 56 high.
                    HorizFlyoutPanel.Height = FlyOutPanelContent.Height + 40;
                };
        }

        private void pShowFlyoutInfos(AppointmentCheckResults checkResult)
        {
            // Only one hide timer is kept: the earlier one is disposed before a new timer with
            // pHideFlyoutInfos as its callback replaces it.
            if (this._FlyOutTimer != null)
                this._FlyOutTimer.Dispose();
            this._FlyOutTimer = new OneTickTimer(8000, this.pHideFlyoutInfos);

            this.FlyOutPanelContent.SetInformation(new AppointmentCheckInfo(checkResult, this._Appointment));
            // Mouse capture sends the next mouse press to the panel, and its MouseDown handler
            // then hides it.
            this.HorizFlyoutPanel.Capture = true;
            this.HorizFlyoutPanel.ShowPopup();
        }

        private void pHideFlyoutInfos()
        {
            // Releases the capture taken in pShowFlyoutInfos; HidePopup is called only while the
            // popup is visible.
            this.HorizFlyoutPanel.Capture = false;
            if (this.HorizFlyoutPanel.Visible)
                this.HorizFlyoutPanel.HidePopup();
        }
        #endregion

        public override Abonnements MsgSubscription
        {
            get
            {
                // Built anew on each read; while Owner is null the set is empty, so no selection
                // messages arrive.
                Abonnements abos = new Abonnements();

                if (this.Owner != null)
                {
                    abos.AddAbonnement(new Abonnement(this.Owner, typeof(MsgAppointmentSelected), new MsgForYou<MsgAppointmentSelected>(this.pMsgForMe)));
                }
                return abos;
            }
        }

        private void pMsgForMe(MsgAppointmentSelected msg)
        {
            if (this.Disposing || this.IsDisposed)
                return;
            // Goes through the setter, which ignores the message during navigation and when the
            // same appointment is selected again.
            this.Appointment = msg.AppointmentToSelect;
        }


        private void pInitializeNavigationButtons()
        {
            // Einrichten des ForBackward-Service
            this._ForBackwardButton.Forward += () => 
            {
                // Without an LC source object there is no sequence to step through.
                var myLCA = this.LCAppointment;
                if (myLCA == null)
                    return;

                try
                {
                    // Set while the neighbor is looked up and selected; the finally block clears
                    // it again even if the lookup throws.
                    this._IsForBackwardAction = true;
                    myLCA = myLCA.GetNext();
                    // No next appointment leaves the editor unchanged.
                    if (myLCA != null)
                    {
                        pSendMsgAppointmentSelected(myLCA);
                    }
                }
                finally
                {
                    this._IsForBackwardAction = false;
                }
            }; 

            this._ForBackwardButton.Backward += () => 
            {
                var myLCA = this.LCAppointment;
                if (myLCA == null)
                    return;

                try
                {
                    this._IsForBackwardAction = true;
                    myLCA = myLCA.GetPrevious();
                    // No previous appointment leaves the editor unchanged.
                    if (myLCA != null)
                    {
                        pSendMsgAppointmentSelected(myLCA);
                    }
                }
                finally
                {
                    this._IsForBackwardAction = false;
                }
            };
        }

        private void pSendMsgAppointmentSelected(LCAppointment myLCA)
        {
            // A receiver of this message resolves the LC object to its scheduler appointment and
            // stores it in msg.Appointment.
            var msg = new MsgAppointmentGetByLCAppointment(this, myLCA);
            MsgDirector.Msg.Distribute(msg);

            // Other views are told about the new selection; if the message comes back to this
            // editor, the setter ignores it because the navigation flag is still set.
            if (msg.Appointment != null)
                MsgDirector.Msg.Distribute(new MsgAppointmentSelected(this, this.Owner) { AppointmentToSelect = msg.Appointment });
            // The flag is cleared here so the following assignment is accepted. If no appointment
            // was found, it sets null, which hides the editor.
            this._IsForBackwardAction = false;
            this.Appointment = msg.Appointment;
        }

        private void pInitializeToolBar()
        {
            // Runs only once: an icon already on the patient button means the toolbar is set up.
            if (this._BarButtonPatient.ImageOptions.SvgImage != null)
                return;

            // Each button loses its designer caption and gets a 16x16 SVG icon, looked up by name
            // in the shared repository.
            this._BarButtonPatient.Caption = "";
            this._BarButtonPatient.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonPatient.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["symbol_human_walk"];

            this._BarButtonAllAppmts.Caption = "";
            this._BarButtonAllAppmts.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonAllAppmts.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["action_find"];

            this._BarButtonCopy.Caption = "";
            this._BarButtonCopy.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonCopy.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["action_copy"];

            this._BarButtonDelete.Caption = "";
            this._BarButtonDelete.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonDelete.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["action_trash"];

            this._BarButtonTask.Caption = "";
            this._BarButtonTask.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonTask.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["placeholder"];

            this._BarButtonIsFirst.Caption = "";
            this._BarButtonIsFirst.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonIsFirst.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["coll_nr1"];
        }

        private void pUpdateToolBar()
        {
            try
            {
                this._IsToolBarUpdating = true;

                var myLCA = this.LCAppointment;
                // Patient, copy, series-start and search buttons need a patient appointment;
                // delete and task need only an LC source object.
                this._BarButtonPatient.Enabled = 
                    this._BarButtonCopy.Enabled = 
                    this._BarButtonIsFirst.Enabled = 
                    this._BarButtonAllAppmts.Enabled = myLCA != null && myLCA.AppointmentType == AppointmentType.Appointment;
                this._BarButtonDelete.Enabled = 
                    this._BarButtonTask.Enabled = myLCA != null;

                // The check state mirrors the appointment's IsStart flag, and the icon is switched
                // to match that state.
                this._BarButtonIsFirst.Down = myLCA != null && myLCA.IsStart;

                if (this._BarButtonIsFirst.Down)
                    this._BarButtonIsFirst.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["coll_nr1_trash"];
                else
                    this._BarButtonIsFirst.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["coll_nr1"];
            }
            finally
            {
                this._IsToolBarUpdating = false;
            }
        }

        private void pBarButtonPatient_ItemClick(object sender, ItemClickEventArgs e)
        {
            MsgBox.ShowInformation("Öffne die PatientenDoku dieses Pat");
        }

        private void pBarButtonDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Deleting from storage raises ObjectDeleted, whose handler from InitializeEditor
            // clears and hides this editor.
            this._Appointment.Delete();
        }

        private void pBarButtonCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The snapshot is stored in the static AppointmentCopy.Copy, which other code can
            // read; this editor only writes it.
            AppointmentCopy.Copy = new AppointmentCopy(this.Appointment);
        }

        private void pBarButtonTask_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void pBarButtonAllAppmt_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The search covers all appointments of the appointment's patient through the helper.
            AppointmentSearchHelper.SearchPatient(this.LCAppointment);
        }

        private void pBarButtonIsFirst_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Ignored while the toolbar is being refreshed, while updates are suspended, or for
            // appointments without an LC source object.
            if (this._IsToolBarUpdating || this.IsUpdateSuspended || this.LCAppointment == null)
                return;

            // The button's check state is written into the appointment's IsStart custom field.
            this.Appointment.CustomFields["IsStart"] = this._BarButtonIsFirst.Down;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the BarManager, before the base control
            // disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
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
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            this._BarManager = new DevExpress.XtraBars.BarManager(this.components);
            this._ToolBar = new DevExpress.XtraBars.Bar();
            this._BarButtonPatient = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonAllAppmts = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonIsFirst = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonCopy = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonDelete = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonTask = new DevExpress.XtraBars.BarButtonItem();
            this._StandaloneBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this._Subject = new DevExpress.XtraEditors.MemoEdit();
            this._PanelAppointmentProperties = new DevExpress.XtraEditors.PanelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this._Status = new DevExpress.XtraScheduler.UI.AppointmentStatusEdit();
            this._Room = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this._Therapist = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.HorizFlyoutPanel = new DevExpress.Utils.FlyoutPanel();
            this.FlyOutPanelContent = new AppointmentInfoPanelControl();
            this._PanelSubjectMemo = new DevExpress.XtraEditors.PanelControl();
            this._ForBackwardButton = new drametro.ctrl.ForBackwardButton();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Subject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelAppointmentProperties)).BeginInit();
            this._PanelAppointmentProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._Status.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Room.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._Therapist.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorizFlyoutPanel)).BeginInit();
            this.HorizFlyoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlyOutPanelContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelSubjectMemo)).BeginInit();
            this._PanelSubjectMemo.SuspendLayout();
            this.SuspendLayout();
            // 
            // _BarManager
            // 
            this._BarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._ToolBar});
            this._BarManager.DockControls.Add(this.barDockControlTop);
            this._BarManager.DockControls.Add(this.barDockControlBottom);
            this._BarManager.DockControls.Add(this.barDockControlLeft);
            this._BarManager.DockControls.Add(this.barDockControlRight);
            this._BarManager.DockControls.Add(this._StandaloneBarDockControl);
            this._BarManager.Form = this;
            this._BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._BarButtonPatient,
            this._BarButtonDelete,
            this._BarButtonCopy,
            this._BarButtonAllAppmts,
            this._BarButtonTask,
            this._BarButtonIsFirst});
            this._BarManager.MaxItemId = 8;
            // 
            // _ToolBar
            // 
            this._ToolBar.BarName = "_ToolBar";
            this._ToolBar.CanDockStyle = ((DevExpress.XtraBars.BarCanDockStyle)((DevExpress.XtraBars.BarCanDockStyle.Top | DevExpress.XtraBars.BarCanDockStyle.Standalone)));
            this._ToolBar.DockCol = 0;
            this._ToolBar.DockRow = 0;
            this._ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this._ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonPatient),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonAllAppmts),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonIsFirst),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonCopy, true),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonTask, true)});
            this._ToolBar.OptionsBar.AllowQuickCustomization = false;
            this._ToolBar.OptionsBar.DisableClose = true;
            this._ToolBar.OptionsBar.DisableCustomization = true;
            this._ToolBar.OptionsBar.DrawBorder = false;
            this._ToolBar.OptionsBar.DrawDragBorder = false;
            this._ToolBar.OptionsBar.UseWholeRow = true;
            this._ToolBar.StandaloneBarDockControl = this._StandaloneBarDockControl;
            this._ToolBar.Text = "_ToolBar";
            // 
            // _BarButtonPatient
            // 
            this._BarButtonPatient.Caption = "Pat";
            this._BarButtonPatient.Id = 2;
            this._BarButtonPatient.Name = "_BarButtonPatient";
            toolTipTitleItem1.Text = "Patientendokumentation";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Öffnet die Dokumentation im Patientenbuch";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this._BarButtonPatient.SuperTip = superToolTip1;
            this._BarButtonPatient.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonPatient_ItemClick);
            // 
            // _BarButtonAllAppmts
            // 
            this._BarButtonAllAppmts.Caption = "Alle";
            this._BarButtonAllAppmts.Id = 5;
            this._BarButtonAllAppmts.Name = "_BarButtonAllAppmts";
            toolTipTitleItem2.Text = "Alle Termine dieses Patienten finden";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Listet alle Termine dieses Patienten auf - nicht nur jene der aktuell sichtbaren Serie";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this._BarButtonAllAppmts.SuperTip = superToolTip2;
            this._BarButtonAllAppmts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonAllAppmt_ItemClick);
            // 
            // _BarButtonIsFirst
            // 
            this._BarButtonIsFirst.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this._BarButtonIsFirst.Caption = "First";
            this._BarButtonIsFirst.Id = 7;
            this._BarButtonIsFirst.Name = "_BarButtonIsFirst";
            toolTipTitleItem3.Text = "Beginn einer Serie";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Festlegen, ob dieser Termin der 1. Termin einer Serie ist";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this._BarButtonIsFirst.SuperTip = superToolTip3;
            this._BarButtonIsFirst.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonIsFirst_ItemClick);
            // 
            // _BarButtonCopy
            // 
            this._BarButtonCopy.Caption = "Copy";
            this._BarButtonCopy.Id = 4;
            this._BarButtonCopy.Name = "_BarButtonCopy";
            toolTipTitleItem4.Text = "Termin kopieren";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Die Kopie des Termins kann zu einem anderen Zeitpunkt eingefügt werden. So läßt s" +
    "ich übersichtlich eine Terminserie erstellen.";
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this._BarButtonCopy.SuperTip = superToolTip4;
            this._BarButtonCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonCopy_ItemClick);
            // 
            // _BarButtonDelete
            // 
            this._BarButtonDelete.Caption = "Del";
            this._BarButtonDelete.Id = 3;
            this._BarButtonDelete.Name = "_BarButtonDelete";
            toolTipTitleItem5.Text = "Termin löschen";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Löscht den Termin unwiederbringlich";
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this._BarButtonDelete.SuperTip = superToolTip5;
            this._BarButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonDelete_ItemClick);
            // 
            // _BarButtonTask
            // 
            this._BarButtonTask.Caption = "Task";
            this._BarButtonTask.Id = 6;
            this._BarButtonTask.Name = "_BarButtonTask";
            toolTipTitleItem6.Text = "Aufgaben";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Verbindet mit diesem Termin eine Aufgabe.\r\nAn die Aufgabe kann zeitgerecht erinne" +
    "rt werden.";
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this._BarButtonTask.SuperTip = superToolTip6;
            this._BarButtonTask.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonTask_ItemClick);
            // 
            // _StandaloneBarDockControl
            // 
            this._StandaloneBarDockControl.AutoSize = true;
            this._StandaloneBarDockControl.CausesValidation = false;
            this._StandaloneBarDockControl.Dock = System.Windows.Forms.DockStyle.Top;
            this._StandaloneBarDockControl.Location = new System.Drawing.Point(0, 0);
            this._StandaloneBarDockControl.Manager = this._BarManager;
            this._StandaloneBarDockControl.Name = "_StandaloneBarDockControl";
            this._StandaloneBarDockControl.Size = new System.Drawing.Size(332, 25);
            this._StandaloneBarDockControl.Text = "_StandaloneBarDockControl";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this._BarManager;
            this.barDockControlTop.Size = new System.Drawing.Size(332, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 319);
            this.barDockControlBottom.Manager = this._BarManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(332, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this._BarManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 319);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(332, 0);
            this.barDockControlRight.Manager = this._BarManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 319);
            // 
            // _Subject
            // 
            this._Subject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Subject.Location = new System.Drawing.Point(14, 6);
            this._Subject.Name = "_Subject";
            this._Subject.Properties.AllowMouseWheel = false;
            this._Subject.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._Subject.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this._Subject.Properties.MaxLength = 254;
            this._Subject.Properties.Padding = new System.Windows.Forms.Padding(5);
            this._Subject.Size = new System.Drawing.Size(302, 164);
            this._Subject.TabIndex = 1;
            // 
            // _PanelAppointmentProperties
            // 
            this._PanelAppointmentProperties.Appearance.BackColor = System.Drawing.Color.White;
            this._PanelAppointmentProperties.Appearance.Options.UseBackColor = true;
            this._PanelAppointmentProperties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelAppointmentProperties.Controls.Add(this.labelControl2);
            this._PanelAppointmentProperties.Controls.Add(this.labelControl3);
            this._PanelAppointmentProperties.Controls.Add(this.labelControl1);
            this._PanelAppointmentProperties.Controls.Add(this._Status);
            this._PanelAppointmentProperties.Controls.Add(this._Room);
            this._PanelAppointmentProperties.Controls.Add(this._Therapist);
            this._PanelAppointmentProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._PanelAppointmentProperties.Location = new System.Drawing.Point(0, 230);
            this._PanelAppointmentProperties.Name = "_PanelAppointmentProperties";
            this._PanelAppointmentProperties.Size = new System.Drawing.Size(332, 89);
            this._PanelAppointmentProperties.TabIndex = 9;
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(3, 35);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(85, 19);
            this.labelControl2.TabIndex = 71;
            this.labelControl2.Text = "Raum:";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(3, 63);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(85, 19);
            this.labelControl3.TabIndex = 70;
            this.labelControl3.Text = "Status:";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(3, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(85, 19);
            this.labelControl1.TabIndex = 68;
            this.labelControl1.Text = "Anwender:";
            // 
            // _Status
            // 
            this._Status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Status.Location = new System.Drawing.Point(94, 61);
            this._Status.Name = "_Status";
            this._Status.Properties.AllowFocused = false;
            this._Status.Properties.AllowMouseWheel = false;
            this._Status.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._Status.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._Status.Size = new System.Drawing.Size(222, 20);
            this._Status.TabIndex = 4;
            // 
            // _Room
            // 
            this._Room.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Room.Location = new System.Drawing.Point(94, 33);
            this._Room.Name = "_Room";
            this._Room.Properties.AllowFocused = false;
            this._Room.Properties.AllowMouseWheel = false;
            this._Room.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._Room.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._Room.Size = new System.Drawing.Size(222, 20);
            this._Room.TabIndex = 3;
            // 
            // _Therapist
            // 
            this._Therapist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._Therapist.Location = new System.Drawing.Point(94, 5);
            this._Therapist.Name = "_Therapist";
            this._Therapist.Properties.AllowFocused = false;
            this._Therapist.Properties.AllowMouseWheel = false;
            this._Therapist.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._Therapist.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._Therapist.Size = new System.Drawing.Size(222, 20);
            this._Therapist.TabIndex = 2;
            // 
            // HorizFlyoutPanel
            // 
            this.HorizFlyoutPanel.Appearance.Options.UseBackColor = true;
            this.HorizFlyoutPanel.Controls.Add(this.FlyOutPanelContent);
            this.HorizFlyoutPanel.Location = new System.Drawing.Point(36, 36);
            this.HorizFlyoutPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.HorizFlyoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this.HorizFlyoutPanel.Name = "HorizFlyoutPanel";
            this.HorizFlyoutPanel.OwnerControl = this;
            this.HorizFlyoutPanel.Size = new System.Drawing.Size(188, 73);
            this.HorizFlyoutPanel.TabIndex = 10;
            // 
            // FlyOutPanelContent
            // 
            this.FlyOutPanelContent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.FlyOutPanelContent.Dock = System.Windows.Forms.DockStyle.Top;
            this.FlyOutPanelContent.Location = new System.Drawing.Point(0, 0);
            this.FlyOutPanelContent.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.FlyOutPanelContent.LookAndFeel.UseDefaultLookAndFeel = false;
            this.FlyOutPanelContent.Name = "FlyOutPanelContent";
            this.FlyOutPanelContent.Size = new System.Drawing.Size(188, 16);
            this.FlyOutPanelContent.TabIndex = 3;
            // 
            // _PanelSubjectMemo
            // 
            this._PanelSubjectMemo.Appearance.BackColor = System.Drawing.Color.White;
            this._PanelSubjectMemo.Appearance.Options.UseBackColor = true;
            this._PanelSubjectMemo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._PanelSubjectMemo.Controls.Add(this.HorizFlyoutPanel);
            this._PanelSubjectMemo.Controls.Add(this._Subject);
            this._PanelSubjectMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PanelSubjectMemo.Location = new System.Drawing.Point(0, 54);
            this._PanelSubjectMemo.Name = "_PanelSubjectMemo";
            this._PanelSubjectMemo.Size = new System.Drawing.Size(332, 176);
            this._PanelSubjectMemo.TabIndex = 16;
            // 
            // _ForBackwardButton
            // 
            this._ForBackwardButton.Appearance.BackColor = System.Drawing.Color.White;
            this._ForBackwardButton.Appearance.BackColor2 = System.Drawing.Color.White;
            this._ForBackwardButton.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ForBackwardButton.Appearance.ForeColor = System.Drawing.Color.Red;
            this._ForBackwardButton.Appearance.Options.UseBackColor = true;
            this._ForBackwardButton.Appearance.Options.UseFont = true;
            this._ForBackwardButton.Appearance.Options.UseForeColor = true;
            this._ForBackwardButton.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ForBackwardButton.AppearanceCaption.ForeColor = System.Drawing.Color.Black;
            this._ForBackwardButton.AppearanceCaption.Options.UseFont = true;
            this._ForBackwardButton.AppearanceCaption.Options.UseForeColor = true;
            this._ForBackwardButton.Caption = "Caption";
            this._ForBackwardButton.Dock = System.Windows.Forms.DockStyle.Top;
            this._ForBackwardButton.FontSizeArrows = 16F;
            this._ForBackwardButton.Location = new System.Drawing.Point(0, 25);
            this._ForBackwardButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this._ForBackwardButton.Name = "_ForBackwardButton";
            this._ForBackwardButton.Size = new System.Drawing.Size(332, 29);
            this._ForBackwardButton.TabIndex = 28;
            this._ForBackwardButton.TabStop = false;
            this._ForBackwardButton.TextLeft = "0";
            this._ForBackwardButton.TextRight = "0";
            // 
            // AppointmentEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._PanelSubjectMemo);
            this.Controls.Add(this._ForBackwardButton);
            this.Controls.Add(this._PanelAppointmentProperties);
            this.Controls.Add(this._StandaloneBarDockControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AppointmentEditor";
            this.Size = new System.Drawing.Size(332, 319);
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Subject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelAppointmentProperties)).EndInit();
            this._PanelAppointmentProperties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._Status.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Room.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._Therapist.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorizFlyoutPanel)).EndInit();
            this.HorizFlyoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlyOutPanelContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PanelSubjectMemo)).EndInit();
            this._PanelSubjectMemo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
