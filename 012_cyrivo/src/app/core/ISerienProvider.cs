/*
 * Lets callers reach an object's SerienProvider through one shared interface.
 */
namespace cyrivo.app.core
{
	public interface ISerienProvider
	{
		SerienProvider SerienProvider { get; }
	}
}
