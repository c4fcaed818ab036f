/*
 * Orders LCAppointment objects by start time only, earliest first; appointments with equal starts
 * compare as equal.
 */
using DevExpress.XtraScheduler;
using System;
using System.Collections.Generic;

namespace drametro.scheduler.desktop
{
    internal class AppointmentComparer : IComparer<LCAppointment>
    {
        public int Compare(LCAppointment t1, LCAppointment t2)
        {
            return t1.Start.CompareTo(t2.Start);
        }
    }
}
