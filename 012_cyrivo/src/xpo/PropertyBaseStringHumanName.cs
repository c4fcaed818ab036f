namespace cyrivo.xpo
{
	/// <summary>
	/// Vor- und Nachnamen: mit großem Anfangsbuchstaben, der Rest wie eingegeben.
	/// </summary>
	public abstract class PropertyBaseStringHumanName : PropertyBaseCamelCaseString
	{
		protected PropertyBaseStringHumanName() : base() { }
	}
}
