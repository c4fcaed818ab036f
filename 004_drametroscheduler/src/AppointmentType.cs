namespace drametro.scheduler
{
	/// <summary>
	/// Kind of an appointment, stored as its integer value (the scheduler's label key; the practice
	/// database's TypID 0 is a patient appointment). The parts spell the kinds differently, so the
	/// other spellings are aliases of one value.
	/// </summary>
	public enum AppointmentType
	{
		Work = 0,
		Patient = Work,
		Behandlung = Work,
		Termin = Work,
		Appointment = Work,
		WorkAppointment = Work,
		Pattern = Work,

		Note = 1,
		Notiz = Note,
		Privat = Note,

		Blocker = 2,
		Sperrung = Blocker,
		Sperre = Blocker,
		Block = Blocker,
		Urlaub = Blocker,

		Feast = 3,
		Group = 4,
		// Normal: new appointments without any check; Default: checked against the default or an
		// available resource (see the desktop's NewAppointmentCellSelector).
		Normal = 5,
		Default = 6,
	}
}
