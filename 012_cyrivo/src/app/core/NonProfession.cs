namespace cyrivo.app.core
{
	/// <summary>
	/// Kein Beruf: Benutzer, die nur im Büro arbeiten (ProfessionBase.Empty).
	/// </summary>
	public sealed class NonProfession : ProfessionBase
	{
		internal NonProfession() { }

		public override string Name => NonProfessionName;

		public override string ShortDescription => "Ohne Beruf (Büro)";
	}
}
