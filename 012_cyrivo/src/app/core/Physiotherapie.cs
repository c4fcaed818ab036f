namespace cyrivo.app.core
{
	/// <summary>
	/// Der Beruf, dessen Befund (StandardAssessmentPT) jeder Anwender als Standard bekommt. Ohne einen Beruf
	/// in der Liste hätte kein Anwender eine Profession (UserIdentity.Profession).
	/// </summary>
	public sealed class Physiotherapie : ProfessionBase
	{
		internal Physiotherapie() { }

		public override string Name => nameof(Physiotherapie);

		public override string ShortDescription => "Physiotherapeutin, Physiotherapeut";
	}
}
