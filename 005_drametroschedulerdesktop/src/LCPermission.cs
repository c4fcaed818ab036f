/*
 * Persistent XPO record of one permission that a therapist grants to a user; it is linked to the
 * granting LCTherapist through the FK_LCTherapist column and the LCTherapist_LCPermission
 * association.
 */
using DevExpress.Xpo;
using System;

namespace drametro.scheduler.desktop
{
    internal class LCPermission : XPObject
    {
        [Association("LCTherapist_LCPermission"), Persistent("FK_LCTherapist")]
        public LCTherapist LCTherapist;
        Guid _GrantedToUserGuid;
        PermissionType _PermissionType;

        /// <summary>
        /// Not stored; it comes from the linked therapist and is Guid.Empty when no therapist is
        /// linked.
        /// </summary>
        [NonPersistent]
        public Guid GrantedByTherapistGuid
        {
            get
            {
                return (LCTherapist == null) ? Guid.Empty : LCTherapist.Guid;
            }
        }

        public override string ToString()
        {
            return string.Format("{0}: Granted by: {1} Granted to: {2} Permissions: {3}", base.ToString(), GrantedByTherapistGuid, GrantedToUserGuid, PermissionType);
        }


        /// <summary>
        /// Takes a UnitOfWork rather than a plain Session, so new records are written when that
        /// unit of work commits.
        /// </summary>
        internal LCPermission(UnitOfWork session) : base(session)
        {
        }

        public Guid GrantedToUserGuid
        {
            get
            {
                return _GrantedToUserGuid;
            }
            set
            {
                // SetPropertyValue stores the value and raises XPO's change notification, so the
                // new value is persisted on save.
                SetPropertyValue("GrantedToUserGuid", ref _GrantedToUserGuid, value);
            }
        }

        public PermissionType PermissionType
        {
            get
            {
                return _PermissionType;
            }
            set
            {
                SetPropertyValue<PermissionType>("PermissionType", ref _PermissionType, value);
            }
        }
    }
}
