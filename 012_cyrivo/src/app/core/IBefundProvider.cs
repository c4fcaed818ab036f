/*
 * Lets callers reach an object's BefundProvider through one shared interface.
 */
namespace cyrivo.app.core
{
	public interface IBefundProvider
	{
		BefundProvider BefundProvider { get; }
	}
}
