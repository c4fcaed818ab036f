namespace drametro.scheduler
{
	/// <summary>
	/// Role of a user in a calendar, stored as its integer value (online_calendar_user.role). Other
	/// spellings are aliases of one value.
	/// </summary>
	public enum CalendarUserRole
	{
		TherapistAndAdmin = 0,
		Admin = TherapistAndAdmin,
		Administrator = TherapistAndAdmin,
		AdminTherapist = TherapistAndAdmin,

		TherapistUser = 1,
		User = TherapistUser,
		Therapist = TherapistUser,
		NormalTherapist = TherapistUser,

		SecretaryUser = 2,
		Secretary = SecretaryUser,
		Sekretär = SecretaryUser,

		TherapistAndGuest = 3,
		Guest = TherapistAndGuest,
	}
}
