namespace cyrivo.app.core
{
	/// <summary>
	/// Was sich an der Verrechnung einer Serie geändert hat (AppMsgSerieChanged).
	/// </summary>
	public enum SerieChangedType
	{
		Faktura,
		Mahnung,
		Storno,
		StornoMahnung
	}
}
