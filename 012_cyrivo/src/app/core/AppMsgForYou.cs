namespace cyrivo.app.core
{
	/// <summary>
	/// Empfänger einer abonnierten Anwendungsnachricht.
	/// </summary>
	public delegate void AppMsgForYou<T>(T msg) where T : IAppMsg;
}
