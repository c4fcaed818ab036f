namespace cyrivo.xpo
{
	/// <summary>
	/// Nur Ziffern, z.B. Postleitzahl, SozVersNr.
	/// </summary>
	public abstract class PropertyBaseStringNumeric : PropertyBaseString
	{
		protected PropertyBaseStringNumeric() : base()
		{
			this.AddValidation("ValidationStringNumeric");
		}
	}
}
