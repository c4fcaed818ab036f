/*
 * Lets callers reach an object's KontaktProvider through one shared interface.
 */
namespace cyrivo.app.core
{
	public interface IKontaktProvider
	{
		KontaktProvider KontaktProvider { get; }
	}
}
