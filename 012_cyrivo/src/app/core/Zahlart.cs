namespace cyrivo.app.core
{
	/// <summary>
	/// Buchungskreis einer Zahlung.
	/// </summary>
	public enum Zahlart
	{
		Bar = 0,
		Bank = 1
	}
}
