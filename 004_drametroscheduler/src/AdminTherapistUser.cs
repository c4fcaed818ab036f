/*
 * Defines three therapist user kinds that differ only in the CalendarUserRole each passes, with
 * the user's Guid, to the TherapistUser base constructor.
 */
using System;

namespace drametro.scheduler
{
    public class AdminTherapistUser : TherapistUser
    {
        public AdminTherapistUser(Guid userGuid) : base(CalendarUserRole.TherapistAndAdmin, userGuid)
        { }
    }

    public class GuestTherapistUser : TherapistUser
    {
        public GuestTherapistUser(Guid userGuid) : base(CalendarUserRole.TherapistAndGuest, userGuid)
        { }
    }

    public class NormalTherapistUser : TherapistUser
    {
        public NormalTherapistUser(Guid userGuid) : base(CalendarUserRole.TherapistUser, userGuid)
        { }
    }
}
