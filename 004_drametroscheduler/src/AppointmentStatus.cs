namespace drametro.scheduler
{
	/// <summary>
	/// Status of a work appointment, stored as its integer value (the scheduler's status key, see
	/// CollStatusType). Other spellings are aliases of one value.
	/// </summary>
	public enum AppointmentStatus
	{
		Scheduled = 0,
		Normal = Scheduled,
		None = Scheduled,
		Geplant = Scheduled,
		NotEnterd = Scheduled,
		Free = Scheduled,
		E_Termin_erfasst = Scheduled,

		Cancelled = 1,
		Canceled = Cancelled,
		CancelledClient = Cancelled,
		CancelledTherapist = Cancelled,
		UserBusy = Cancelled,

		UnauthorizedAbsent = 2,
		CanceledWithFee = UnauthorizedAbsent,
		OutOfOffice = UnauthorizedAbsent,
	}
}
