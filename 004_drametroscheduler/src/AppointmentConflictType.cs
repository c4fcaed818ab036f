namespace drametro.scheduler
{
	/// <summary>
	/// Kinds of AppointmentConflict; the work-time and holiday kinds are warnings, the others block.
	/// </summary>
	public enum AppointmentConflictType
	{
		TherapistIsBusy,
		TherapistIsBlocked,
		TherapistWorkTimeMismatch,
		RoomIsBusy,
		RoomIsBlocked,
		RoomWorkTimeMismatch,
		PatientIsBusy,
		IsHoliday,
		IsAllDay,
	}
}
