using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Dateibenutzer, der ein Therapeut ist (auch als Administrator).
    /// </summary>
    internal class LCTherapistUser : LCCalendarUser
    {
        #region ctor

        public LCTherapistUser(CalendarUserRole userRole, Guid userGuid) : base(userRole, userGuid)
        {

        }

        #endregion

    }

}
