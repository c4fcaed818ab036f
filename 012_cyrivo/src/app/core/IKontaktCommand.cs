/*
 * A single parameterless Call method, run by whoever holds the command.
 */
namespace cyrivo.app.core
{
	public interface IKontaktCommand
	{
		void Call();
	}
}
