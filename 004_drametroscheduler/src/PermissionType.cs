namespace drametro.scheduler
{
	/// <summary>
	/// Access a therapist grants to a user, stored as its integer value. The values are ordered by
	/// strength, which Permission.IsPermissionTypeSubsetOf relies on. Other spellings are aliases.
	/// </summary>
	public enum PermissionType
	{
		None = 0,
		NoPermission = None,

		// Sees that the therapist is busy, but no details.
		BlockedTimes = 1,

		ReadOnly = 2,
		Read = ReadOnly,
		See = ReadOnly,
		Readable = ReadOnly,
		ReadOnlyPermission = ReadOnly,
		PatientRead = ReadOnly,
		ViewObject = ReadOnly,
		LCTherapistPermission = ReadOnly,

		ReadWrite = 3,
		Write = ReadWrite,
		Edit = ReadWrite,
		Writeable = ReadWrite,
		ReadWritePermission = ReadWrite,
		UpdateOrDelete = ReadWrite,
		EditPractise = ReadWrite,
	}
}
