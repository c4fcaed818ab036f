namespace drametro.scheduler
{
	/// <summary>
	/// Appointment as the printed reports show it; GetOrder is its number in the series (0: none).
	/// </summary>
	public interface IPrintableAppointment
	{
		IPrintablePatient Patient { get; }
		int GetOrder();
	}
}
