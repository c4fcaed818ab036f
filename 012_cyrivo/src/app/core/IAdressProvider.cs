/*
 * Lets callers reach an object's AdressProvider through one shared interface.
 */
namespace cyrivo.app.core
{
	public interface IAdressProvider
	{
		AdressProvider AdressProvider { get; }
	}
}
