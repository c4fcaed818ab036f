namespace cyrivo.app.core
{
	/// <summary>
	/// An der Verrechnung einer Serie hat sich etwas geändert; adressiert an den Patienten.
	/// </summary>
	public class AppMsgSerieChanged : AppMsgBase
	{
		public readonly Patient Patient;
		public readonly Serie Serie;
		public readonly SerieChangedType SerieChangedType;

		public AppMsgSerieChanged(Patient patient, Serie serie, SerieChangedType serieChangedType)
		{
			Patient = patient;
			Serie = serie;
			SerieChangedType = serieChangedType;
		}

		public override object Signation
		{
			get { return Patient.Oid; }
		}
	}
}
