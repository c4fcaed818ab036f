namespace cyrivo.xpo.validation
{
	/// <summary>
	/// Nur InValid macht einen Wert ungültig; Warning und Information werden bloß angezeigt.
	/// </summary>
	public enum ValidationSeverity
	{
		InValid,
		Warning,
		Information
	}
}
