/*
 * Persistent XPO appointment of the scheduler. It stores therapist and room as integer oids,
 * together with start, end, type, status and a many-to-many link to patients, and maps these to
 * the string and int properties the DevExpress scheduler binds to (ResourceId XML, Label, Status,
 * Location). Most setters only write when the current user may edit, and several getters hide
 * values unless the user may read. Both checks ask the current session's calendar user which
 * permissions the appointment's therapist grants. Series navigation and ordering are handed to the
 * first linked patient, and OnSaving stamps a Guid and ChangedOn and moves the patient link to the
 * therapist's record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using drametro.helper;
using drametro.helper.list;
using drametro.scheduler;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Xml;
using DevExpress.Utils.Serializing;

namespace drametro.scheduler.desktop
{
    using Session = DevExpress.Xpo.Session;
    /// <summary>
    /// Declares one composite database index over these four persisted columns, in this order.
    /// </summary>
    [Indices("TherapistOid;RoomOid;Start;End")]
    internal class LCAppointment : XPObject, IPrintableAppointment
    {
        /// <summary>
        /// Resource references are kept as plain oids; 0 means none, and the lookups below treat
        /// any value below 1 as unset.
        /// </summary>
        private int _TherapistOid = 0;
        private int _RoomOid = 0;
        private Guid _Guid = Guid.Empty;
        private DateTime _Start = DateTime.MinValue;
        private DateTime _End = DateTime.MinValue;
        private bool _IsStart = false;
        private string _Subject;
        private string _Description;
        private string _RecurrenceInfo;
        private string _ReminderInfo;
        private AppointmentType _AppointmentType;
        private AppointmentStatus _AppointmentStatus = AppointmentStatus.None;

        public LCAppointment(Session session)
            : base(session)
        {
        }

        #region BO-Implementierung

        #region Persistenz

        /// <summary>
        /// Many-to-many link to patients; the association name is also used as the name of the
        /// intermediate table.
        /// </summary>
        [Association("LCPatient_LCAppointment", UseAssociationNameAsIntermediateTableName = true)]
        public XPCollection<LCPatient> Patients
        {
            get { return GetCollection<LCPatient>("Patients"); }
        }

        #endregion

        /// <summary>
        /// Only treatment (Behandlung) appointments expose a patient, and only the first linked
        /// one; every other type returns null even when patients are linked.
        /// </summary>
        public IPrintablePatient Patient
        {
            get
            {
                if (AppointmentType != AppointmentType.Behandlung)
                    return null;

                XPCollection<LCPatient> plist = Patients;
                if (plist.Count == 0)
                    return null;

                return plist[0];
            }
        }

        public int TherapistOid
        {
            get { return _TherapistOid; }
            set { SetPropertyValue<int>("TherapistOid", ref _TherapistOid, value); }
        }

        public int RoomOid
        {
            get { return _RoomOid; }
            set { SetPropertyValue<int>("RoomOid", ref _RoomOid, value); }
        }

        public Guid Guid
        {
            get { return _Guid; }

            set
            {
                // An empty Guid is ignored. Once a non-empty Guid is set, it is only replaced
                // while XPO loads the object, so a saved appointment keeps its Guid.
                if (value.Equals(Guid.Empty))
                    return;

                if (!IsWritableByCurrentUser)
                    return;

                // guid darf nicht mehr verändert werden nachdem es vergeben worden ist
                if (IsLoading || _Guid.Equals(Guid.Empty))
                    SetPropertyValue<Guid>("Guid", ref _Guid, value);
            }
        }

        /// <summary>
        /// Resolved from the cached resources on each read. An unset or unknown therapist yields
        /// Guid.Empty, which the permission check treats as unrestricted.
        /// </summary>
        [NonPersistent]
        public Guid TherapistGuid
        {
            get
            {
                if (TherapistOid > 0)
                {
                    LCTherapist res = LCDBMinister.LCResources.GetLCTherapist(TherapistOid);
                    return res == null ? Guid.Empty : res.Guid;
                }
                return Guid.Empty;
            }
        }

        [NonPersistent]
        public Guid RoomGuid
        {
            get
            {
                if (RoomOid > 0)
                {
                    LCRoom res = LCDBMinister.LCResources.GetLCRoom(RoomOid);
                    return res == null ? Guid.Empty : res.Guid;
                }
                return Guid.Empty;
            }
        }

        public DateTime Start
        {
            get { return _Start; }
            set
            {
                // Writes are silently dropped when the user lacks edit permission.
                // SetPropertyValue raises Changed with the name "Start", which AppointmentSeries
                // uses to re-sort.
                if (!IsWritableByCurrentUser)
                    return;
                SetPropertyValue<DateTime>("Start", ref _Start, value);
            }
        }

        public DateTime End
        {
            get { return _End; }
            set
            {
                if (!IsWritableByCurrentUser)
                    return;
                SetPropertyValue<DateTime>("End", ref _End, value);
            }
        }

        public bool AllDay { get; set; }

        public int Type { get; set; }

        public AppointmentType AppointmentType
        {
            get { return _AppointmentType; }
            set
            {
                if (!IsWritableByCurrentUser)
                    return;
                SetPropertyValue<AppointmentType>("AppointmentType", ref _AppointmentType, value);
            }
        }

        /// <summary>
        /// Exposes the appointment type as an int for the scheduler, and casts any int written back
        /// to the enum.
        /// </summary>
        [NonPersistent]
        public int Label
        {
            get { return (int)_AppointmentType; }
            set { this.AppointmentType = (AppointmentType)value; }
        }

        public AppointmentStatus AppointmentStatus
        {
            get { return _AppointmentStatus; }
            set
            {
                if (!IsWritableByCurrentUser)
                    return;
                SetPropertyValue<AppointmentStatus>("AppointmentStatus", ref _AppointmentStatus, value);
            }
        }

        [NonPersistent]
        public int Status
        {
            get { return (int)_AppointmentStatus; }
            set { this.AppointmentStatus = (AppointmentStatus)value; }
        }

        [NonPersistent]
        public bool IsCancelled
        {
            get { return AppointmentStatus == AppointmentStatus.Cancelled; }

            set
            {
                // Non-treatment appointments can only be set to not cancelled, so their status is
                // reset to None. For treatments, a disposed object or an unchanged value is left
                // alone.
                if (AppointmentType != AppointmentType.Behandlung)
                    value = false;
                else
                {
                    if (Disposed || IsCancelled == value)
                        return;
                }

                AppointmentStatus = value ? AppointmentStatus.Cancelled : AppointmentStatus.None;
            }
        }

        /// <summary>
        /// Shows the position within the series, e.g. "2" for the second of three treatments; a
        /// position of 0 becomes an empty string, and writes are discarded.
        /// </summary>
        [NonPersistent]
        public string Location
        {
            get
            {
                string order = GetOrder().ToString();
                return order == "0" ? "" : order;
            }

            set { }
        }

        public int GetOrder()
        {
            // Returns 0 for unsaved objects (Oid < 1), non-treatments, unreadable appointments and
            // cancelled ones. A series start is always 1; any other position is computed by the
            // first linked patient.
            if (Oid < 1 || AppointmentType != AppointmentType.Behandlung || !IsReadableByCurrentUser)
                return 0;

            if (IsCancelled)
                return 0;

            if (IsStart)
                return 1;

            IPrintablePatient ip = Patient;
            if (ip == null)
                return 0;
                
            return ((LCPatient)ip).GetOrder(this);
        }

        public bool IsStart
        {
            // An unreadable appointment reports false, so to that user it never starts a series.
            get { return IsReadableByCurrentUser ? _IsStart : false; }

            set
            {
                // Only treatments can start a series; any other type is forced to false.
                if (AppointmentType != AppointmentType.Behandlung)
                    value = false;
                if (!IsWritableByCurrentUser)
                    return;

                // The shortcut for an unchanged value is skipped while loading, so the persisted
                // value is always taken in.
                if (!IsLoading && value == IsStart)
                    return;

                SetPropertyValue<bool>("IsStart", ref _IsStart, value);
            }
        }

        public string Subject
        {
            get { return IsReadableByCurrentUser ? _Subject : string.Empty; }

            set
            {
                if (!IsWritableByCurrentUser)
                    return;

                // Values are stored trimmed, while null is stored as null; Description below
                // follows the same rule.
                if (value != null) value = value.Trim();
                SetPropertyValue<string>("Subject", ref _Subject, value);

            }
        }

        public string Description
        {
            get { return IsReadableByCurrentUser ? _Description : string.Empty; }

            set
            {
                if (!IsWritableByCurrentUser)
                    return;

                if (value != null) value = value.Trim();
                SetPropertyValue<string>("Description", ref _Description, value);
            }

        }

        public string RecurrenceInfo
        {
            get { return _RecurrenceInfo; }

            set
            {
                if (!IsWritableByCurrentUser)
                    return;

                SetPropertyValue<string>("RecurrenceInfo", ref _RecurrenceInfo, value);
            }
        }

        public string ReminderInfo
        {
            get { return _ReminderInfo; }

            set
            {
                if (!IsWritableByCurrentUser)
                    return;

                SetPropertyValue<string>("ReminderInfo", ref _ReminderInfo, value);
            }
        }

        /// <summary>
        /// Initialised with the local time when the object is constructed.
        /// </summary>
        [Persistent]
        public DateTime CreatedOn { get; private set; } = DateTime.Now;

        [Persistent]
        public DateTime ChangedOn { get; private set; }

        #region Zusatz-Members

        /// <summary>
        /// Patient-nachname
        /// </summary>
        public string LastName
        {
            get
            {
                IPrintablePatient p = Patient;
                if (p == null)
                    return string.Empty;
                return p.LastName;
            }
        }

        /// <summary>
        /// Patient-Vorname
        /// </summary>
        public string FirstName
        {
            get
            {
                IPrintablePatient p = Patient;
                if (p == null)
                    return string.Empty;
                return p.FirstName;
            }
        }

        /// <summary>
        /// Patient-Name vollst.
        /// </summary>
        public string FullName
        {
            get { return drametro.helper.String.IfNull(Patient, false); }
        }

        /// <summary>
        /// Von Bis als String
        /// </summary>
        public string Time
        {
            get
            {
                // An unset start or end gives an empty string; otherwise, for example, 08:00 and
                // 08:45 give "08:00-08:45".
                if (Start == DateTime.MinValue || End == DateTime.MinValue)
                    return "";

                return string.Format("{0:HH:mm}-{1:HH:mm}", Start, End); 
            }
        }

        /// <summary>
        /// Dauer
        /// </summary>
        public TimeSpan Duration { get => End - Start; }

        /// <summary>
        /// Liegen Anfang und Ende am selben Tag
        /// </summary>
        bool SameDay { get; }

        /// <summary>
        /// Ist das Objekt destroyed bzw. nicht mehr gut (von der letzten Session).
        /// </summary>
        public bool Disposed { get { return IsInvalidated; } }

        /// <summary>
        /// Ist das Objekt defunkt.
        /// </summary>
        public bool Deleted { get { return IsDeleted; } }
    

        #endregion

        #region Sicherheit

        /// <summary>
        /// Private appointments are visible only to users who may read them; every other type is
        /// visible to all.
        /// </summary>
        public bool IsVisibleByCurrentUser { get => AppointmentType != AppointmentType.Privat || IsReadableByCurrentUser; }

        /// <summary>
        /// While LCDBMinister is committing, reads are unrestricted, so getters return the real
        /// values.
        /// </summary>
        public bool IsReadableByCurrentUser { get => LCDBMinister.IsCommitting || pIsPermissionTypeGrantedToCurrentUser(PermissionType.See); }

        /// <summary>
        /// While loading, writes are always allowed, so persisted values reach the fields whatever
        /// the user's permissions.
        /// </summary>
        public bool IsWritableByCurrentUser { get => IsLoading || pIsPermissionTypeGrantedToCurrentUser(PermissionType.Edit); }

        private bool pIsPermissionTypeGrantedToCurrentUser(PermissionType permissionType)
        {
            // An appointment without a resolvable therapist grants every permission. Otherwise the
            // current session's calendar user is asked, which needs LCSession.CurrentSession to be
            // set.
            if (Guid.Empty.Equals(TherapistGuid))
                return true;

            return LCSession.CurrentSession.CalendarUser.IsPermissionTypeGranted(TherapistGuid, permissionType);
        }

        #endregion

        #region Resource

        public LCTherapist LCTherapist
        {
            get
            {
                if (_TherapistOid < 1)
                    return null;
                return LCDBMinister.LCResources.GetLCTherapist(_TherapistOid);
            }
        }

        public LCResource Therapist
        {
            get
            {
                if (_TherapistOid < 1)
                    return null;
                return LCDBMinister.LCResources.GetLCTherapistResource(_TherapistOid);
            }
        }

        public LCRoom LCRoom
        {
            get
            {
                if (_RoomOid < 1)
                    return null;
                return LCDBMinister.LCResources.GetLCRoom(_RoomOid);
            }
        }

        public LCResource Room
        {
            get
            {
                if (_RoomOid < 1)
                    return null;
                return LCDBMinister.LCResources.GetLCRoomResource(_RoomOid);
            }
        }

        /// <summary>
        /// Holds the therapist resource oid first and then the room's, each only when it is set and
        /// found.
        /// </summary>
        public List<int> ResourceOids
        {
            get
            {
                List<int> oids = new List<int>();

                LCResource res = Therapist;
                if (res != null) oids.Add(res.Oid);

                res = Room;
                if (res != null) oids.Add(res.Oid);

                return oids;
            }
        }

        [NonPersistent]
        public string ResourceId
        {
            get
            {
                return pGenerateResourceIdsString();
            }

            set
            {
                if (!IsWritableByCurrentUser)
                    return;

                // As soon as at least one id is parsed, both references are cleared, so a resource
                // missing from the new list is removed; a null or empty string leaves both
                // unchanged. Each id that is found is told apart by IsTherapist and stores
                // FK_LCResourceObj. If two ids of the same kind appear, the later one wins.
                ResourceIdCollection resIdColl = pParseResourceIds(value);

                int cnt = resIdColl.Count;
                if ( cnt > 0)
                {
                    // The fields are cleared through their properties, so the change is tracked.
                    RoomOid = 0;
                    TherapistOid = 0;
                }

                for (int i = 0; i < cnt; i++)
                {
                    LCResource res = LCDBMinister.LCResources.Lookup(resIdColl[i]);
                    if (res != null)
                    {
                        if (res.IsTherapist)
                            TherapistOid = res.FK_LCResourceObj;
                        else
                            RoomOid = res.FK_LCResourceObj;
                    }
                }
            }
        }

        #region Hilfsfunktionen

        /// <summary>
        /// Serialises the set references as the scheduler's resource id XML, therapist first, then
        /// room.
        /// </summary>
        private string pGenerateResourceIdsString()
        {
            ResourceIdCollection rli = new ResourceIdCollection();

            if (_TherapistOid > 0)
                rli.Add(LCDBMinister.LCResources.GetLCTherapistResource(_TherapistOid).Oid);

            if (_RoomOid > 0)
                rli.Add(LCDBMinister.LCResources.GetLCRoomResource(_RoomOid).Oid);

            AppointmentResourceIdCollectionXmlPersistenceHelper ph = new AppointmentResourceIdCollectionXmlPersistenceHelper(rli);
            return ph.ToXml();
        }

        private ResourceIdCollection pParseResourceIds(string xml)
        {
            ResourceIdCollection resIdColl = new ResourceIdCollection();
            if (string.IsNullOrEmpty(xml))
                return resIdColl;

            return AppointmentResourceIdCollectionXmlPersistenceHelper.ObjectFromXml(resIdColl, xml);
        }

        #endregion

        #endregion

        #region Person-Objekt - Zugriffsroutinen

        /// <summary>
        /// Liefert die im Apppointment inkludierten Personen als kommagetrennte Liste (nur zu Anzeigzwecken).
        /// </summary>
        [NonPersistent]
        public string PersonenIds
        {
            get
            {
                // Non-treatments report no patients. For example, linked patients with oids 4 and
                // 9 yield "4,9".
                if (_AppointmentType != AppointmentType.Behandlung)
                    return string.Empty;

                JoinList<int> jlist = new JoinList<int>();
                foreach (LCPatient naP in Patients)
                    jlist.Add(naP.Oid);

                return jlist.Join(",");
            }

            set
            {
                if (!IsWritableByCurrentUser)
                    return;

                // Empty input is ignored, so the link list can't be cleared this way. Otherwise
                // every link is dropped and each comma-separated oid is added again. A non-numeric
                // part makes int.Parse throw after the links have already been removed.
                if (_AppointmentType != AppointmentType.Behandlung || string.IsNullOrEmpty(value))
                    return;

                pRemoveAllPatients();

                foreach (string penid in value.Split(','))
                    pAddPatient(int.Parse(penid));
            }
        }

        public List<Guid> NaturalPersonGuids
        {
            get
            {
                List<Guid> retval = new List<Guid>();
                foreach (LCPatient naP in Patients)
                    retval.Add(naP.NaturalPersonGuid);

                return retval;
            }
        }

        /// <summary>
        /// Returns the person Guid of the first linked patient, or null when there is none.
        /// </summary>
        public Guid? NaturalPersonGuid
        {
            get
            {
                foreach (LCPatient np in Patients)
                {
                    return np.NaturalPersonGuid;
                }

                return null;
            }
        }

        public bool ContainsThisPatient(Guid naturalPersonGuid)
        {
            // An empty Guid never matches. Patients are compared by their person Guid, not by
            // their oid.
            if (naturalPersonGuid.Equals(Guid.Empty))
                return false;

            for (int i = 0; i < Patients.Count; i++)
                if (Patients[i].NaturalPersonGuid == naturalPersonGuid)
                    return true;

            return false;
        }

        #region Hilfsfunktionen

        private void pAddPatient(int oid)
        {
            // Unknown oids are skipped, and a patient whose person is already linked is not added
            // a second time.
            LCPatient patient = Patients.Session.GetObjectByKey<LCPatient>(oid);
            if (patient != null)
            {
                if (ContainsThisPatient(patient.NaturalPersonGuid))
                    return;

                Patients.Add(patient);
            }
        }

        private void pRemoveAllPatients()
        {
            // Always removes the first element until the list is empty, so removal never has to
            // track shifting indices.
            while (Patients.Count > 0)
                pRemovePatient(Patients[0].Oid);
        }

        private void pRemovePatient(int oid)
        {
            LCPatient patient = Patients.Lookup(oid);
            if (patient != null)
                Patients.Remove(patient);
        }

        #endregion

        #endregion

        #region Serien-Funktionen

        /// <summary>
        /// Liefert die Serie der Termine des Therapeuten, die mit diesem Termin eine Behandlungsserie bilden.
        /// </summary>
        public AppointmentSeries GetAppointmentSeries()
        {
            LCPatient patient = Patient as LCPatient;

            // Works only for treatments with a linked patient, whose AppointmentSequencer does the
            // work; otherwise an empty series is returned.
            if (AppointmentType == AppointmentType.Behandlung && patient != null)
                return patient.AppointmentSequencer.GetAppointmentSeries(this);

            return AppointmentSeries.Empty;
        }

        public LCAppointment GetPrevious()
        {
            LCPatient patient = Patient as LCPatient;

            if (AppointmentType == AppointmentType.Behandlung && patient != null)
                return patient.AppointmentSequencer.GetPrevious(this);

            return null;
        }

        public LCAppointment GetNext()
        {
            LCPatient patient = Patient as LCPatient;

            if (AppointmentType == AppointmentType.Behandlung && patient != null)
                return patient.AppointmentSequencer.GetNext(this);

            return null;
        }


        #endregion


        protected override void OnSaving()
        {
            // Deleted objects are saved untouched. A new object (Oid < 1) gets a fresh Guid, which
            // the Guid setter keeps from then on.
            if (IsDeleted)
                return;

            // ist ein neues Appointment, dann with unique number versehen
            if (Oid < 1)
                Guid = Guid.NewGuid();

            ChangedOn = DateTime.Now;

            LCPatient patient = Patient as LCPatient;
            if (patient != null)
            {
                // GetThisPatientForTherapist returns the patient record for this appointment's
                // therapist. When that record differs from the linked one, the link is moved to it
                // before the base save runs.
                LCPatient pt = patient.GetThisPatientForTherapist(TherapistGuid);
                if (pt.Oid != patient.Oid)
                {
                    // umhängen
                    Patients.Remove(patient);
                    Patients.Add(pt);
                }

            }

            base.OnSaving();
        }

        public override string ToString()
        {
            // Disposed, loading or deleted objects fall back to the base text, so no patient
            // lookup runs on them. Otherwise the result reads like "Termin: <full name> <start>",
            // with repeated spaces collapsed.
            if (Disposed || IsLoading || IsDeleted)
                return base.ToString();

            return drametro.helper.String.TrimToSingleSpace(string.Format("Termin: {0} {1}", FullName, Start));
        }

        #endregion

        /// <summary>
        /// Defers to the base class's object equality.
        /// </summary>
        public bool Equals(LCAppointment obj)
        {
            return base.Equals(obj);
        }
    }

}
