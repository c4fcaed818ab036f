/*
 * Extends the scheduler's appointment form controller to keep a room and a therapist among the
 * appointment's resource ids, and to expose patient ids stored in a custom field. Each id in
 * ResourceIds is looked up through LCDBMinister.LCResources to decide whether it is a room or a
 * therapist. The setters drop the first id of that kind and add the new one; the getters return
 * the first match. The appointment passed to the constructor is kept so Termin can resolve its
 * LCAppointment source object from the control's storage.
 */
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Localization;
using DevExpress.XtraScheduler.Native;
using DevExpress.XtraScheduler.UI;
using System.Collections.Generic;

namespace drametro.scheduler.desktop
{
    using Appointment = DevExpress.XtraScheduler.Appointment;

    internal class XOAddAppointmentController : AppointmentFormController
    {
        Appointment _Appointment;

        public XOAddAppointmentController(SchedulerControl scheduler, Appointment appmt) : base(scheduler, appmt)
        {
            this._Appointment = appmt;
        }

        public Appointment Appointment
        {
            get
            {
                return _Appointment;
            }
        }

        public LCAppointment Termin
        {
            get
            {
                if (_Appointment == null)
                    return null;
                // The as-cast yields null when the source object is not an LCAppointment.
                return _Appointment.GetSourceObject((ISchedulerStorageBase)this.Control.Storage) as LCAppointment;
            }
        }

        public string PatientIds
        {
            get
            {
                // Reads and writes the edited copy's "PersonenIds" field, not the appointment held
                // in _Appointment.
                return (string)this.EditedAppointmentCopy.CustomFields["PersonenIds"];
            }
            set
            {
                this.EditedAppointmentCopy.CustomFields["PersonenIds"] = value;
            }
        }

        public void SetRoom(LCResource room)
        {
            // A value of -1 means no room id was found, so nothing is removed.
            int rem = -1;
            foreach (var rid in ResourceIds)
            {
                if(LCDBMinister.LCResources.GetLCResource((int)rid).IsRoom)
                {
                    rem = (int)rid;
                    break;
                }
            }
            // Removal happens only after the loop, so ResourceIds is not changed while it is being
            // enumerated. For example, ids 3 and 7 where 7 is a room, with a room of Oid 9, leave
            // 3 and 9.
            if (rem > -1)
                ResourceIds.Remove(rem);
            // A null room only clears the current room.
            if (room == null)
                return;
            ResourceIds.Add(room.Oid);
        }

        public void SetTherapist(LCResource therapist)
        {
            // Same steps as SetRoom, matching IsTherapist instead of IsRoom.
            int rem = -1;
            foreach (var rid in ResourceIds)
            {
                if (LCDBMinister.LCResources.GetLCResource((int)rid).IsTherapist)
                {
                    rem = (int)rid;
                    break;
                }
            }
            if (rem > -1)
                ResourceIds.Remove(rem);
            if (therapist == null)
                return;
            ResourceIds.Add(therapist.Oid);
        }

        public LCResource GetTherapist()
        {
            // Returns the first therapist in ResourceIds order, or null if there is none.
            foreach (var rid in ResourceIds)
            {

                var rsc = LCDBMinister.LCResources.GetLCResource((int)rid);
                if(rsc.IsTherapist)
                    return rsc;
            }
            return null;
        }

        public LCResource GetRoom()
        {
            foreach (var rid in ResourceIds)
            {

                var rsc = LCDBMinister.LCResources.GetLCResource((int)rid);
                if (rsc.IsRoom)
                    return rsc;
            }
            return null;
        }

    }
}
