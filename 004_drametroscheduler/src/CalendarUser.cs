/*
 * Represents a calendar user by drametro user ID, role and user guid; the secretary subclass fixes
 * the secretary role and the therapist subclass rejects it. Permission checks pass a granting
 * therapist guid plus this user's guid to Permission, while a therapist grants under its own
 * therapist guid, looked up from its user guid on each access.
 */
using System;

namespace drametro.scheduler
{
    public abstract class CalendarUser
    {
        public long DrametroUserID { get; private set; }
        public CalendarUserRole UserRole { get; private set; }
        public Guid UserGuid { get; private set; }
        public UserSetting UserSetting { get; }

        protected CalendarUser(long drametroUserID, CalendarUserRole userRole, Guid userGuid)
        {
            DrametroUserID = drametroUserID;
            UserRole = userRole;
            UserGuid = userGuid;
        }

        /// <summary>
        /// This user is always the receiving side of the grant being looked up.
        /// </summary>
        public PermissionType GetPermissionType(Guid grantedByTherapistGuid)
        {
            return Permission.GetPermissionType(grantedByTherapistGuid, UserGuid);
        }

        public bool IsPermissionTypeGranted(Guid grantedByTherapistGuid, PermissionType permissionType)
        {
            return Permission.IsPermissionTypeGranted(grantedByTherapistGuid, UserGuid, permissionType);
        }
    }

    public class SecretaryUser : CalendarUser
    {
        public SecretaryUser(long drametroUserID, Guid userGuid) : base(drametroUserID, CalendarUserRole.SecretaryUser, userGuid)
        { }

        /// <summary>
        /// For a user known only by the calendar's user guid (drametro user ID 0).
        /// </summary>
        public SecretaryUser(Guid userGuid) : this(0, userGuid)
        { }
    }

    public class TherapistUser : CalendarUser
    {
        /// <summary>
        /// Looked up anew on every read, so it throws until a therapist with this user guid exists.
        /// </summary>
        public Therapist Therapist
            => Therapist.SelectByUserGuid(UserGuid) ?? throw new InvalidOperationException("The therapist for this user hasn't been created yet.");

        public Guid TherapistGuid => Therapist.Guid.Value;

        public TherapistUser(long drametroUserID, CalendarUserRole userRole, Guid userGuid) : base(drametroUserID, userRole, userGuid)
        {
            // Only SecretaryUser may carry the secretary role; any other role value is accepted
            // here.
            if (userRole == CalendarUserRole.SecretaryUser)
            {
                throw new InvalidOperationException("A therapist user can't have the secretary role.");
            }
        }

        /// <summary>
        /// For a user known only by the calendar's user guid (drametro user ID 0).
        /// </summary>
        public TherapistUser(CalendarUserRole userRole, Guid userGuid) : this(0, userRole, userGuid)
        { }

        /// <summary>
        /// This therapist is the granting side; the Therapist lookup throws before anything is
        /// stored if no therapist exists yet.
        /// </summary>
        public void SetPermissionType(Guid grantedToUserGuid, PermissionType permissionType)
        {
            Permission.SetPermissionType(TherapistGuid, grantedToUserGuid, permissionType);
        }
    }
}
