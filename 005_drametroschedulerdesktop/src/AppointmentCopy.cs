/*
 * Holds the data of one copied scheduler appointment so it can be pasted later; the shared copy is
 * kept in the static Copy property. The constructor reads type, status, resources, persons,
 * description and duration from a DevExpress appointment, and it resolves each resource to a
 * therapist or room Oid. The properties below turn the stored comma-separated id strings back into
 * lists and look up the patient for the first listed person. A copy whose duration is zero counts
 * as empty.
 */
using drametro.helper;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Hält die Daten eines kopierten Termins zum späteren Einfügen.
    /// </summary>
    internal struct AppointmentCopy
    {
        public readonly AppointmentType AppointmentType;
        public readonly AppointmentStatus AppointmentStatus;
        public readonly int TherapistOid;
        public readonly int RoomOid;
        public readonly string ResourceId;
        public readonly string ResourceIds;
        public readonly string PersonenIds;
        public readonly string Description;
        public readonly int Duration;

        /// <summary>
        /// With no appointment, every field takes a default value; Duration 0 makes the result
        /// IsEmpty.
        /// </summary>
        public AppointmentCopy(DevExpress.XtraScheduler.Appointment appmt = null)
        {
            if (appmt == null)
            {
                AppointmentType = AppointmentType.Work;
                AppointmentStatus = AppointmentStatus.Free;
                TherapistOid = 0;
                RoomOid = 0;
                ResourceId = null;
                ResourceIds = null;
                PersonenIds = null;
                Description = null;
                Duration = 0;
            }
            else
            {
                // LabelKey and StatusKey are cast straight to the enums, so the scheduler's label
                // and status keys must match the enum values.
                AppointmentType = (AppointmentType)appmt.LabelKey;
                AppointmentStatus = (AppointmentStatus)appmt.StatusKey;
                // -1 means no resource of that kind was assigned and is kept if none is found; 0
                // appears only in the empty copy.
                TherapistOid = -1;
                RoomOid = -1;
                ResourceId = appmt.ResourceId.IfNull(false);
                ResourceIds = "";
                // Builds ResourceIds such as "3,7" for resources 3 and 7. Each resource also sets
                // TherapistOid or RoomOid, so with two therapists the later one wins.
                foreach (int item in appmt.ResourceIds)
                {
                    if (ResourceIds == "")
                        ResourceIds = item.ToString();
                    else
                        ResourceIds += "," + item.ToString();
                    LCResource rsrc = LCDBMinister.LCResources.GetLCResource(item);
                    if (rsrc.IsTherapist)
                        TherapistOid = rsrc.LCTherapist.Oid;
                    else
                        RoomOid = rsrc.LCRoom.Oid;
                }

                PersonenIds = appmt.CustomFields["PersonenIds"].IfNull(false);
                Description = appmt.Description;
                // Only whole minutes are kept: 90.5 minutes becomes 90, and anything under one
                // minute becomes 0, which reads as empty.
                Duration = (int)appmt.Duration.TotalMinutes;
            }
        }

        /// <summary>
        /// Parses PersonenIds on every access; an entry that is not a number makes int.Parse throw
        /// FormatException.
        /// </summary>
        public List<int> PersonOids
        {
            get
            {
                List<int> result = new List<int>();
                if (!string.IsNullOrEmpty(PersonenIds))
                {
                    foreach (var item in PersonenIds.Split(','))
                        result.Add(int.Parse(item));
                }
                return result;
            }
        }

        /// <summary>
        /// Looks up only the first listed person, as a patient in the global session. Returns null
        /// when no ids are stored or no patient has that Oid.
        /// </summary>
        public Guid? NaturalPersonGuid
        {
            get
            {
                if (string.IsNullOrEmpty(PersonenIds))
                    return null;

                LCPatient patient = LCDBConnection.GlobalSession.FindObject<LCPatient>(new BinaryOperator("Oid", PersonOids[0]));

                if (patient != null)
                    return patient.NaturalPersonGuid;
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the list from ResourceIds on every call; for example, "3,7" gives [3, 7].
        /// </summary>
        public List<int> ResourceOids
        {
            get
            {
                List<int> result = new List<int>();
                if (!string.IsNullOrEmpty(ResourceIds))
                {
                    foreach (var item in ResourceIds.Split(','))
                        result.Add(int.Parse(item));
                }
                return result;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.Duration == 0;
            }
        }

        public static AppointmentCopy Empty
        {
            get
            {
                return new AppointmentCopy();
            }
        }

        /// <summary>
        /// Static, so one copy is shared across the process; it starts empty and is replaced by
        /// assigning a new AppointmentCopy.
        /// </summary>
        public static AppointmentCopy Copy { get; set; } = AppointmentCopy.Empty;
    }
}
