/*
 * An IKtg variant that declares no members beyond those of IKtg.
 */
namespace cyrivo.app.core
{
	public interface IKtgAdresse : IKtg
	{
	}
}
