/*
 * Calendar user whose role is fixed to Secretary, so IsSecretary is true and Therapist null.
 */
using System;
using drametro.helper.list;
using DevExpress.Xpo;

namespace drametro.scheduler.desktop
{
    internal class LCSecretaryUser : LCCalendarUser
    {
        #region ctor

        public LCSecretaryUser(Guid userGuid) : base(CalendarUserRole.Secretary, userGuid)
        {

        }


        #endregion

    }

}
