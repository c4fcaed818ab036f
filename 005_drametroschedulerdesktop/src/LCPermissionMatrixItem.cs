/*
 * Editable pair of read-only and read-write flags for one user against one granting therapist. The
 * flags are loaded from the therapist's existing grants and kept next to their loaded values. The
 * setters keep read-write implying read-only, Undo restores the loaded values, and Save writes a
 * single PermissionType back to the therapist.
 */
using System;

namespace drametro.scheduler.desktop
{
    internal class LCPermissionMatrixItem
    {
        private bool _OriginalReadOnly;
        private bool _ReadOnly;
        private bool _OriginalReadWrite;
        private bool _ReadWrite;

        public LCPermissionMatrixItem(LCTherapist grantedByTherapist, Guid grantedToUserGuid, string userDisplayName)
        {
            GrantedByTherapist = grantedByTherapist;
            GrantedToUserGuid = grantedToUserGuid;
            UserDisplayName = userDisplayName;

            // The loaded values are copied into the _Original fields, which IsChanged, Undo and
            // Save compare against.
            _ReadOnly = _OriginalReadOnly = grantedByTherapist.IsPermissionTypeGranted(grantedToUserGuid, PermissionType.ReadOnlyPermission);
            _ReadWrite = _OriginalReadWrite = grantedByTherapist.IsPermissionTypeGranted(grantedToUserGuid, PermissionType.ReadWritePermission);
        }

        public LCTherapist GrantedByTherapist { get; private set; }
        public Guid GrantedToUserGuid { get; private set; }
        public string UserDisplayName { get; private set; }

        public bool ReadOnly
        {
            get
            {
                return _ReadOnly;
            }
            set
            {
                // Changing ReadOnly in either direction clears ReadWrite, so unticking read-only
                // also removes write access.
                if (_ReadOnly == value)
                    return;
                _ReadOnly = value;
                _ReadWrite = false;
            }
        }

        public bool ReadWrite
        {
            get
            {
                return _ReadWrite;
            }
            set
            {
                if (_ReadWrite == value)
                    return;
                _ReadWrite = value;
                // Turning ReadWrite on also sets ReadOnly; turning it off leaves ReadOnly as it
                // was.
                if (value)
                {
                    _ReadOnly = true;
                }
            }
        }

        public bool IsChanged
        {
            get
            {
                return _OriginalReadOnly != _ReadOnly || _OriginalReadWrite != _ReadWrite;
            }
        }

        public void Undo()
        {
            _ReadOnly = _OriginalReadOnly;
            _ReadWrite = _OriginalReadWrite;
        }

        public void Save()
        {
            // Stores only the strongest flag set: ReadWrite wins over ReadOnly, and neither flag
            // gives NoPermission. Afterwards the current flags become the loaded ones, so
            // IsChanged turns false.
            if (IsChanged)
            {
                if (ReadWrite)
                    GrantedByTherapist.SetPermissionType(GrantedToUserGuid, PermissionType.ReadWritePermission);
                else if(ReadOnly)
                    GrantedByTherapist.SetPermissionType(GrantedToUserGuid, PermissionType.ReadOnlyPermission);
                else
                    GrantedByTherapist.SetPermissionType(GrantedToUserGuid, PermissionType.NoPermission);

                _OriginalReadOnly = _ReadOnly;
                _OriginalReadWrite = _ReadWrite;
            }
        }
    }
}
