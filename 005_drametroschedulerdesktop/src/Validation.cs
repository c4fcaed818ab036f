/*
 * Declares the result flags, check kinds and severity levels used when appointments are checked,
 * plus a marker interface for default objects.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Each failure has its own bit, so results combine with OR and OK is zero; for example,
    /// TherapistBusy|RoomBusy is 8|32 = 40.
    /// </summary>
    [Flags]
    enum AppointmentCheckResults
    {
        OK = 0,
        Invalid = 0x01,
        TherapistOnHoliday = 0x01<<1,
        RoomIsClosed = 0x01<<2,
        TherapistBusy = 0x01<<3,
        PatientBusy = 0x01<<4,
        RoomBusy = 0x01<<5,
        OutOfTherapistSchedule = 0x01<<6,
        OutOfRoomSchedule = 0x01<<7,
        IsFeastDay = 0x01<<8,
        AllDayNotAllowed = 0x01<<9,
        NoPermissionGranted = 0x01<<10,
    }

    enum AppointmentCheckType
    {
        New,
        Copy,
        Move,
        Resize,
        /// <summary>
        /// Drag and CopyDrag are aliases with the values of Move and Copy, so a switch cannot tell
        /// them apart.
        /// </summary>
        Drag = Move,
        CopyDrag = Copy,
    }

    enum ValidationSeverity
    {
        None = 0,
        Information = 2,
        Warning = 3,
        InValid = 5,
    }

    interface ILCDefaultObject
    {
        bool IsDefault { get; }
    }
}
