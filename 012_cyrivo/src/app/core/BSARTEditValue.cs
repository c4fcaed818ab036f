namespace cyrivo.app.core
{
	/// <summary>
	/// Scheinart (BSART) und Untergruppe (GRUVU) eines Scheins.
	/// </summary>
	public sealed class BSARTEditValue : BSARTValue
	{
		internal BSARTEditValue(Schein schein) : base(schein.BSART, schein.GRUVU) { }

		private BSARTEditValue(BSARTValue value) : base(value.BSART, value.GRUVU) { }

		public static BSARTEditValue GetEditValue(BSARTValue value)
		{
			return new BSARTEditValue(value);
		}
	}
}
