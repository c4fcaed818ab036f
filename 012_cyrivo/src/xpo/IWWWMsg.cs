using cyrivo.app.core;

namespace cyrivo.xpo
{
	/// <summary>
	/// Nachricht zwischen Geschäftsobjekten, verteilt vom CYRIVOMsgDirektor.
	/// </summary>
	public interface IWWWMsg : IMsg
	{
	}
}
