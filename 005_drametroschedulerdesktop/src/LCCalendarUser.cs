using System;
using drametro.helper.list;
using DevExpress.Xpo;

namespace drametro.scheduler.desktop
{
    internal abstract class LCCalendarUser
    {
        #region ctor

        protected LCCalendarUser(CalendarUserRole userRole, Guid userGuid)
        {
            UserRole = userRole;

            UserGuid = userGuid;
        }

        #endregion

        #region Private Attribute
        #endregion

        #region Public Attribute

        /// <summary>
        /// CalendarUserRole des Dateibenutzers.
        /// Die Besonderheit hierbei ist Guest, welche Einschränkungen an den AppointmentStore besitzt.
        /// </summary>
        public CalendarUserRole UserRole { get; private set; }

        /// <summary>
        /// Liefert TRUE, wenn der Benutzer ein administrativer Benutzer ist
        /// </summary>
        public bool IsAdmin { get => UserRole == CalendarUserRole.Administrator; }

        /// <summary>
        /// Liefert TRUE, wenn der Benutzer ein Therapitsch ist (einschließlich Admin)
        /// </summary>
        public bool IsTherapist { get => !IsSecretary; }

        /// <summary>
        /// Liefert TRUE, wenn der Benutzer ein Sekretär ist
        /// </summary>
        public bool IsSecretary { get => UserRole == CalendarUserRole.Secretary; }

        /// <summary>
        /// Benutzer-GUID des aktuellen Benutzers
        /// </summary>
        public Guid UserGuid { get; private set; }

        /// <summary>
        /// LCTherapist-Objekt des Users.
        /// Wird null zurückgegeben, wenn der Benutzer kein Therapeut ist.
        /// </summary>
        public LCTherapist Therapist
        {
            // Throws for a non-secretary user whose therapist record is missing, instead of
            // returning null.
            get => UserRole == CalendarUserRole.Secretary
                    ? null
                    : LCTherapist.SelectTherapistByUserGuid(UserGuid) ?? throw new InvalidOperationException("The therapist for this user hasn't been created yet.");
        }

        /// <summary>
        /// Liefert die Guid des Therapeuten, der den Benutzer repräsentiert
        /// </summary>
        public Guid TherapistGuid => Therapist?.Guid ?? Guid.Empty;

        public LCPermissionMatrix PermissionMatrix
        {
            get
            {
                // A secretary gets a matrix built with a null therapist.
                return new LCPermissionMatrix(Therapist);
            }
        }

        public PermissionType GetPermissionType(Guid grantedByTherapistGuid)
        {
            // An empty GUID grants nothing.
            if (Guid.Empty.Equals(grantedByTherapistGuid))
                return PermissionType.None;

            // Users always have full edit rights on their own therapist's appointments.
            if (IsTherapist)
                if (TherapistGuid.Equals(grantedByTherapistGuid))
                    return PermissionType.Edit;

            // An unknown therapist GUID yields None rather than an exception.
            return LCDBMinister.LCResources.GetLCTherapist(grantedByTherapistGuid)?.GetPermissionType(UserGuid) ?? PermissionType.None;
        }

        public bool IsPermissionTypeGranted(Guid grantedByTherapistGuid, PermissionType permissionType)
        {
            // Unlike GetPermissionType, an unknown or empty GUID throws here; callers must filter
            // Guid.Empty first.
            LCTherapist grantingTh = LCDBMinister.LCResources.GetLCTherapist(grantedByTherapistGuid)
                                        ?? throw new InvalidOperationException("Empty or unknown therapist GUID");

            return grantingTh.IsPermissionTypeGranted(UserGuid, permissionType);
        }

        /// <summary>
        /// Gibt die GUIDs aller Therapeuten zurück, die dem Benutzer die angegebene Berechtigung gewähren.
        /// </summary>
        public JoinList<Guid> GetGrantingTherapistGuids(PermissionType grantedPermission)
        {
            // Iterates all therapists; the user's own therapist is included only if it grants the
            // right to its own user explicitly.
            JoinList<Guid> jl = new JoinList<Guid>();
            foreach (LCTherapist res in LCDBMinister.LCResources.LCTherapists)
            {
                if (res.IsPermissionTypeGranted(UserGuid, grantedPermission))
                {
                    jl.Add(res.Guid);
                }
            }
            return jl;
        }

        #endregion

    }

}
