/*
 * A process-wide singleton that owns the DevExpress SchedulerStorage, binds it to an XPO
 * collection of LCAppointment objects, and links storage events to MsgDirector messages. The
 * storage is built on the first read of Storage, which sets up field mappings, labels, statuses
 * and event handlers and then subscribes this instance to messages. Changing and inserting events
 * put appointments into a cache. The matching changed and inserted events commit unsaved objects
 * so they get an Oid, copy that Oid into the XPObjectOid custom field, and broadcast
 * MsgAppointmentChanged for cached appointments only. Deletions may ask the user to confirm, and a
 * message can look up the storage appointment for an LCAppointment.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraScheduler;

using drametro.ctrl;
using drametro.helper;
using DevExpress.XtraScheduler.Drawing;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;
    using AppointmentLabel = DevExpress.XtraScheduler.AppointmentLabel;
    internal class SchedulerMinister : IMsgListener
    {
        #region SingletonCode
        // Singleton pattern requires private access.
        private SchedulerMinister() { }

        // Use this class to display patients, notes, blockers on the scheduler.
        // Handles the operations on a 'half-processed' or uncommitted object.
        class NestedMinister
        {
            // Explicit default constructor to advise C# compiler not to set 
            // beforefieldinit flag, guaranteeing thread-safe object creation.
            static NestedMinister() { }
            // Field is only initialized after call to static methods or properties, not constructors.
            internal static readonly SchedulerMinister _Instance = new SchedulerMinister();
        }

        // The instance of SchedulerMinister is handled by the CLR.
        // Instance is constructed on first call of SchedulerMinister.TK property.
        public static SchedulerMinister TK
        {
            get { return NestedMinister._Instance; }
        }
        #endregion

        /// <summary>
        /// Null until Storage is first read. GetAppointmentStatusColor and
        /// UpdateAppointmentLabelColor use this field directly, so they expect that first read to
        /// have happened.
        /// </summary>
        private SchedulerStorage _Storage;

        // All appmt changes,
        // e.g. changed or inserted appmt
        // are held in cache while there stay changes pending in XPObject
        // consider case:  newly added appmt is a valid appmt, only XPObject.Oid is missing
        // that oid is needed for distribution of appmt
        // therefore save changes in XPObject, then use oid to distribute.
        // distribution happens, if there are no more pending object changes in XPObject.
        private readonly List<Appointment> _CachedAppmtChanges = new List<Appointment>();

        // cancel verification of appmtdeleting if appmt is deleted as a series.
        // bool set True by msg from list, when list initiates deletion
        // required as flag, when scheduler takes control over deletion
        // set back to False when deletion is performed.
        private bool _IsDeletingAppmt = false;

        public SchedulerStorage Storage
        {
            get
            {
                if (_Storage == null) pInitialize();
                return _Storage;
            }
        }

        public XPCollection<LCAppointment> SchedulerAppointments
        {
            // Yields null if the data source is not an XPCollection<LCAppointment>.
            get { return Storage.Appointments.DataSource as XPCollection<LCAppointment>; }
            // Assigns only when no data source is set yet, so a later assignment leaves the first
            // collection bound.
            private set { if (_Storage.Appointments.DataSource == null) _Storage.Appointments.DataSource = value; }
        }

        // defer SchedulerStorage instantiation as after XAF login
        // in order to work with the data of the right DB user.
        void pInitialize()
        {
            if (_Storage == null)
            {
                // Order matters: reminders are switched off, then mappings, labels and statuses
                // are set before the collection is bound. Storage events and the message
                // subscription come last.
                _Storage = new SchedulerStorage();
                _Storage.EnableReminders = false;
                pPerformMapping();
                // DeleteObjectOnRemove makes XPO delete the persistent LCAppointment when it is
                // removed from the collection, so removing an appointment from the storage deletes
                // its object.
                SchedulerAppointments = new XPCollection<LCAppointment> { DeleteObjectOnRemove = true };

                pSubscribeStorageEvents();
                MsgDirector.Msg.Subscribe(this);
            }
        }

        void pPerformMapping()
        {
            pPerformMappingLabel2LCAppointmentTyp();
            pPerformMappingLCAppointmentStatusTyp();

            // Each mapping names the LCAppointment property behind a standard appointment field.
            _Storage.Appointments.Mappings.Label = "Label";
            _Storage.Appointments.Mappings.ResourceId = "ResourceId";
            _Storage.Appointments.Mappings.AllDay = "AllDay";
            _Storage.Appointments.Mappings.Type = "Type";
            _Storage.Appointments.Mappings.Start = "Start";
            _Storage.Appointments.Mappings.End = "End";
            _Storage.Appointments.Mappings.Status = "Status";
            _Storage.Appointments.Mappings.Subject = "Subject";
            _Storage.Appointments.Mappings.Description = "Description";
            _Storage.Appointments.Mappings.Location = "Location";
            _Storage.Appointments.Mappings.RecurrenceInfo = "RecurrenceInfo";
            _Storage.Appointments.Mappings.ReminderInfo = "ReminderInfo";

            // ResourceSharing lets one appointment belong to several resources, with the
            // ResourceId mapping holding that set.
            _Storage.Appointments.ResourceSharing = true;

            // XPObjectOid carries the persistent Oid on each storage appointment.
            // pOnAppointmentsChanged fills it in for newly saved objects, and the lookup message
            // matches on it.
            _Storage.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("XPObjectOid", "Oid", FieldValueType.Integer));
            _Storage.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("PersonenIds", "PersonenIds", FieldValueType.String));
            _Storage.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("IsStart", "IsStart", FieldValueType.Boolean));
            _Storage.Appointments.CustomFieldMappings.Add(new AppointmentCustomFieldMapping("Guid", "Guid", FieldValueType.Guid));
        }

        void pPerformMappingLabel2LCAppointmentTyp()
        {
            // Default labels are removed first. Each new label's id is its AppointmentType cast to
            // int, which is the id UpdateAppointmentLabelColor looks up.
            _Storage.Appointments.Labels.Clear();

            AppointmentLabel Label = _Storage.Appointments.Labels.CreateNewLabel((int)AppointmentType.Patient, "Patient", "&Patient");
            Label.SetColor(GetAppointmentColor(AppointmentType.Patient));
            _Storage.Appointments.Labels.Add(Label);
            Label = _Storage.Appointments.Labels.CreateNewLabel((int)AppointmentType.Note, "Notiz", "&Notiz");
            Label.SetColor(GetAppointmentColor(AppointmentType.Note));
            _Storage.Appointments.Labels.Add(Label);
            Label = _Storage.Appointments.Labels.CreateNewLabel((int)AppointmentType.Blocker, "Urlaub, Fortbildung, Sperre", "&Sperre");
            Label.SetColor(GetAppointmentColor(AppointmentType.Blocker));
            _Storage.Appointments.Labels.Add(Label);
        }

        /// <summary>
        /// Colors are read from the current session's user settings as packed ARGB integers. Any
        /// type other than these three throws NotSupportedException.
        /// </summary>
        public Color GetAppointmentColor(AppointmentType appmtType)
        {
            switch (appmtType)
            {
                case AppointmentType.Patient:
                    return Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorTreatment);
                case AppointmentType.Note:
                    return Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorNote);
                case AppointmentType.Blocker:
                    return Color.FromArgb(LCSession.CurrentSession.UserSetting.ColorBlocker);
                default:
                    throw new NotSupportedException("appmtType = " + appmtType.ToString());
            }
        }

        public Color GetAppointmentStatusColor(AppointmentStatus appmtStatus)
        {
            // Finds the status whose id equals the enum's integer value and returns its brush
            // color, casting the brush to SolidBrush.
            return (_Storage.Appointments.Statuses.GetById((int)appmtStatus).Brush as SolidBrush).Color;
        }

        void pPerformMappingLCAppointmentStatusTyp()
        {
            _Storage.Appointments.Statuses.Clear();
            // The status list is replaced by the set that CollStatusType builds from the storage's
            // own status collection.
            _Storage.Appointments.Statuses.AddRange(new CollStatusType(_Storage.Appointments.Statuses));
        }

        public void UpdateAppointmentLabelColor(AppointmentType type, Color color)
        {
            AppointmentLabel Label = _Storage.Appointments.Labels.GetById((int)type);
            Label.SetColor(color);
        }

        #region Event Handling
        void pSubscribeStorageEvents()
        {
            // Each handler is removed before it is added, so it stays attached only once even if
            // this method runs again.
            _Storage.AppointmentChanging -= pOnAppointmentChanging;
            _Storage.AppointmentInserting -= pOnAppointmentChanging;
            _Storage.AppointmentsChanged -= pOnAppointmentsChanged;
            _Storage.AppointmentsInserted -= pOnAppointmentsChanged;
            _Storage.AppointmentDeleting -= pAppointmentDeleting;

            _Storage.AppointmentChanging += pOnAppointmentChanging;
            // Inserting shares the changing handler, and inserted shares the changed handler, so
            // new and edited appointments take the same path.
            _Storage.AppointmentInserting += pOnAppointmentChanging;
            _Storage.AppointmentsChanged += pOnAppointmentsChanged;
            _Storage.AppointmentsInserted += pOnAppointmentsChanged;
            _Storage.AppointmentDeleting += pAppointmentDeleting;
        }

        void pOnAppointmentChanging(object sender, PersistentObjectCancelEventArgs e)
        {
            Appointment appmt = e.Object as Appointment;
            if (appmt != null)
            {
                // If an earlier handler has already set Cancel, the change will not happen, so
                // nothing is cached.
                if (!e.Cancel) pCacheInsertedOrChangedAppointment(appmt);
            }
        }

        void pOnAppointmentsChanged(object sender, PersistentObjectsEventArgs e)
        {
            foreach (Appointment appmt in e.Objects)
            {
                LCAppointment lcAppmt = appmt.GetSourceObject(_Storage) as LCAppointment;
                if (lcAppmt != null)
                {
                    // An Oid below 1 marks an object that has not been saved. The first commit
                    // saves it and assigns an Oid. That Oid is then copied into XPObjectOid and
                    // committed again, so the storage appointment and its persistent object agree.
                    if (lcAppmt.Oid < 1)
                    {
                        LCDBMinister.CommitChanges();
                        if (appmt.CustomFields["XPObjectOid"] == null)
                        {
                            appmt.CustomFields["XPObjectOid"] = lcAppmt.Oid;
                            LCDBMinister.CommitChanges();
                        }
                    }
                    // Distribution comes after the commits, so listeners receive an appointment
                    // that already has its Oid.
                    pDistributeChangedAppmtAndClearCache(lcAppmt, appmt);
                }
            }
        }

        void pCacheInsertedOrChangedAppointment(Appointment appmt)
        {
            // Disposed appointments and ones already in the cache are skipped, so each appointment
            // appears in the cache at most once.
            if (appmt != null && !appmt.IsDisposed && !_CachedAppmtChanges.Contains(appmt)) _CachedAppmtChanges.Add(appmt);
        }

        void pDistributeChangedAppmtAndClearCache(LCAppointment lcAppmt, Appointment appmt)
        {
            // Appointments that never passed through a changing or inserting event are not
            // broadcast. The cache entry is removed before the message goes out.
            if (lcAppmt != null && _CachedAppmtChanges.Contains(appmt))
            {
                _CachedAppmtChanges.Remove(appmt);
                MsgDirector.Msg.Distribute(new MsgAppointmentChanged(this) { ChangedAppointment = appmt, ChangedLCAppointment = lcAppmt });
            }
        }

        void pAppointmentDeleting(object sender, PersistentObjectCancelEventArgs e)
        {
            // When _IsDeletingAppmt is true, the short-circuit skips the prompt and the deletion
            // proceeds. Otherwise the deletion is cancelled only if the user declines the
            // confirmation.
            e.Cancel = !_IsDeletingAppmt && AskCancelDeleteAppointment();
        }

        void pMsgForMe(MsgDeleteAppointment msg)
        {
            try
            {
                _IsDeletingAppmt = true;
            }
            finally
            {
                _IsDeletingAppmt = false;
            }
        }

        public bool AskCancelMoveAppointment()
        {
            // Returns true (cancel) only when ConfirmChanges is on and the user does not proceed.
            // With confirmations off, a move is never cancelled.
            if (LCSession.CurrentSession.UserSetting.ConfirmChanges) return !MsgBox.ShowProceed("Der Termin wird verschoben.");
            return false;
        }

        public bool AskCancelDeleteAppointment()
        {
            // Same rule as the move check: with confirmations off, a delete is never cancelled.
            if (LCSession.CurrentSession.UserSetting.ConfirmChanges) return !MsgBox.ShowProceed("Der Termin wird unwiederbringlich gelöscht.");
            return false;
        }
        #endregion

        public Abonnements MsgSubscription
        {
            get
            {
                // A new subscription set is built on every read. It maps the delete and lookup
                // messages to the two pMsgForMe overloads.
                Abonnements vAbo = new Abonnements();
                vAbo.AddAbonnement(new Abonnement(typeof(MsgDeleteAppointment), new MsgForYou<MsgDeleteAppointment>(pMsgForMe)));
                vAbo.AddAbonnement(new Abonnement(typeof(MsgAppointmentGetByLCAppointment), new MsgForYou<MsgAppointmentGetByLCAppointment>(pMsgForMe)));
                return vAbo;
            }
        }

        void pMsgForMe(MsgAppointmentGetByLCAppointment msg)
        {
            // Only appointments within the LCAppointment's start-to-end range are searched. The
            // first non-disposed one whose XPObjectOid equals the object's Oid is written back
            // into the message.
            AppointmentBaseCollection appmts = _Storage.GetAppointments(msg.LCAppointment.Start, msg.LCAppointment.End);
            msg.Appointment = appmts.Find(p => !p.IsDisposed && p.CustomFields["XPObjectOid"].Equals(msg.LCAppointment.Oid));
        }
    }
}
