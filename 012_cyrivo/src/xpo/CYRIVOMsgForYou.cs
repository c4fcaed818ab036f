namespace cyrivo.xpo
{
	/// <summary>
	/// Empfänger einer abonnierten CYRIVO-Nachricht.
	/// </summary>
	public delegate void CYRIVOMsgForYou<T>(T msg) where T : IWWWMsg;
}
