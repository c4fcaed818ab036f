using System;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Wartungsschritte für einen Benutzer der Access-Praxis-Datenbank.
    /// </summary>
    internal class AccessMaintenanceExecutor : MaintenanceExecutorBase
    {
        private readonly AccessUser _AccessUser;

        public AccessMaintenanceExecutor(AccessUser accessUser) : base(accessUser)
        {
            _AccessUser = accessUser;
        }

        protected override bool OnCreateUser(string drametroUserName, string drametroUserPwd)
        {
            return _AccessUser.Update(drametroUserName, drametroUserPwd);
        }

        /// <summary>
        /// Der Kalender der Praxis ist der des Administrators (Therapeut 1).
        /// </summary>
        protected override Guid OnGetCalendarGuid()
        {
            return new AccessUser(1).CalendarUsers[0].DBGuid;
        }
    }
}
