/*
 * Given a therapist or room resource and an appointment, finds a partner resource of the other
 * kind that can take the appointment. It first tries the resource's configured default partner,
 * then walks every resource of the other kind. For each therapist/room pair it runs a Work check
 * against the appointments already in the interval. It accepts the first pair that is not invalid
 * and whose partner the current user may write. The result is exposed as DefaultResource or
 * AvailableResource, together with the pair's Oids, Guids, check flags and severity.
 */
using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Prüft anhand des Appoinment, ob das zum Raum/Therapeut zugewiesene Standard-Objekt-Paar verfügbar ist.
    /// Anderenfalls wird jeweils das erste verfügbare Objekt zurückgegeben.
    /// Im Falle einer Therapeutenresource wird danach auf die Raum- und im
    /// Falle einer Raumresource wird auf die Therapeutenresourcen abgebogen.
    /// </summary>    
    internal sealed class DefaultOrAvailableResource
    {
        /// <summary>
        /// The interval of existing appointments is loaded once and reused for every candidate
        /// check.
        /// </summary>
        public DefaultOrAvailableResource(LCResource resource, DevExpress.XtraScheduler.Appointment appmt, DevExpress.XtraScheduler.ISchedulerStorageBase storage)
        {
            var interval = new AppointmentCheckInterval(storage, appmt);
            int defaultLCResourceOid = resource.DefaultLCResource;

           // A non-positive DefaultLCResource means no default is set, and the search starts
           // directly with the other resources.
           if (defaultLCResourceOid > 0)
            {
                LCResource defResource = LCDBMinister.LCResources.GetLCResource(defaultLCResourceOid);
                
                // The given resource fills its own side of the pair, and the default fills the
                // other side. The Oids come from FK_LCResourceObj, not from the resource's own
                // Oid.
                if (resource.IsTherapist)
                {
                    TherapistOid = resource.FK_LCResourceObj;
                    TherapistGuid = resource.Guid;
                    RoomOid = defResource.FK_LCResourceObj;
                    RoomGuid = defResource.Guid;
                }
                else
                {
                    RoomOid = resource.FK_LCResourceObj;
                    RoomGuid = resource.Guid;
                    TherapistOid = defResource.FK_LCResourceObj;
                    TherapistGuid = defResource.Guid;
                }
                // The check treats the pair as a new Work appointment with no patient and no
                // ignored Oid, using the appointment's own status. A cancelled status therefore
                // makes the check return OK.
                TerminCheckResults = AppointmentCheckPoint.TK.CheckThis(interval, AppointmentType.Work, AppointmentCheckType.New, TherapistOid, RoomOid, null, -1, (AppointmentStatus)appmt.StatusKey);
                Severity = new AppointmentCheckInfo(TerminCheckResults, appmt).Severity;
                // Warnings such as working outside scheduled hours still accept the pair; only
                // InValid rejects it.
                if (Severity != ValidationSeverity.InValid)
                {
                    // A default the user cannot write falls through to the search below.
                    if (defResource.IsWritableByCurrentUser)
                    {
                        DefaultResource = defResource;
                        return;
                    }
                }
            }

            LCResourceList otherResources;
            if (resource.IsTherapist)
                otherResources = LCDBMinister.LCResources.LCRoomResources;
            else
                otherResources = LCDBMinister.LCResources.LCTherapistResources;

            foreach (LCResource possible in otherResources)
            {
                // Comparing each candidate's Oid with DefaultLCResource skips the default, which
                // was already tried above.
                if (possible.Oid == defaultLCResourceOid)
                    continue;

                if (resource.IsTherapist)
                {
                    TherapistOid = resource.FK_LCResourceObj;
                    TherapistGuid = resource.Guid;
                    RoomOid = possible.FK_LCResourceObj;
                    RoomGuid = possible.Guid;
                }
                else
                {
                    RoomOid = resource.FK_LCResourceObj;
                    RoomGuid = resource.Guid;
                    TherapistOid = possible.FK_LCResourceObj;
                    TherapistGuid = possible.Guid;
                }
                TerminCheckResults = AppointmentCheckPoint.TK.CheckThis(interval, AppointmentType.Work, AppointmentCheckType.New, TherapistOid, RoomOid, null, -1, (AppointmentStatus)appmt.StatusKey);
                Severity = new AppointmentCheckInfo(TerminCheckResults, appmt).Severity;
                if (Severity != ValidationSeverity.InValid)
                {
                    if (possible.IsWritableByCurrentUser)
                    {
                        AvailableResource = possible;
                        return;
                    }
                }
            }
            // When no candidate fits, the flags report the partner kind as busy, for example
            // RoomBusy for a therapist resource, which AppointmentCheckInfo rates InValid. In that
            // case DefaultResource and AvailableResource both stay null, and the Oids and Guids
            // hold the last pair tried, if any.
            if (resource.IsTherapist)
                TerminCheckResults = AppointmentCheckResults.RoomBusy;
            else
                TerminCheckResults = AppointmentCheckResults.TherapistBusy;
            Severity = new AppointmentCheckInfo(TerminCheckResults, appmt).Severity;
        }

        public AppointmentCheckResults TerminCheckResults { get; } = AppointmentCheckResults.Invalid;
        internal ValidationSeverity Severity { get; } = ValidationSeverity.None;
        public int TherapistOid { get; private set; }
        public int RoomOid { get; private set; }

        public Guid TherapistGuid { get; private set; }
        public Guid RoomGuid { get; private set; }
        public LCResource DefaultResource { get; }
        public LCResource AvailableResource { get; }

        /// <summary>
        /// Returns the accepted resource, preferring the default; it is null when neither was
        /// found.
        /// </summary>
        public LCResource SecondResource
        {
            get
            {
                if (DefaultResource != null)
                    return DefaultResource;
                return AvailableResource;
            }
        }
    }
}
