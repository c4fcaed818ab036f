/*
 * Captures a time span and its all-day flag and loads every appointment the scheduler storage
 * returns for that span, converted to LCAppointment, so checkers can compare another appointment
 * against them.
 */
using drametro.helper.list;
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;

namespace drametro.scheduler.desktop
{
    internal class AppointmentCheckInterval : List<LCAppointment>
    {
        /// <summary>
        /// Takes start, end and the all-day flag from the appointment being checked.
        /// </summary>
        public AppointmentCheckInterval(ISchedulerStorageBase storage, DevExpress.XtraScheduler.Appointment appmToProof)
                                          : this(storage, appmToProof.Start, appmToProof.End, appmToProof.AllDay)
        {
        }

        public AppointmentCheckInterval(ISchedulerStorageBase storage, DateTime start, DateTime end, bool allDay = false)
        {
            Start = start;
            End = end;
            AllDay = allDay;

            // The cast requires every source object in the storage to be an LCAppointment; any
            // other type throws InvalidCastException.
            foreach (DevExpress.XtraScheduler.Appointment appmOthers in storage.GetAppointments(Start, End))
                this.Add((LCAppointment)appmOthers.GetSourceObject(storage));
        }

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }

        public bool SameDay
        {
            get
            {
                // Only the date parts are compared, so an interval ending exactly at midnight of
                // the next day does not count as the same day.
                return (Start.Date == End.Date);
            }
        }

        public bool AllDay { get; private set; }
    }
}
