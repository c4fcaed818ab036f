namespace cyrivo.xpo
{
	/// <summary>
	/// Ein Enum-Wert, als int gespeichert.
	/// </summary>
	public abstract class PropertyBaseEnum : PropertyBaseInt
	{
		protected PropertyBaseEnum() : base() { }
	}
}
