/*
 * Lets callers reach an object's ZuweiserProvider through one shared interface.
 */
namespace cyrivo.app.core
{
	public interface IZuweiserProvider
	{
		ZuweiserProvider ZuweiserProvider { get; }
	}
}
