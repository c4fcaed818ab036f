/*
 * Exposes only the Anwender that the implementing object belongs to.
 */
namespace cyrivo.app.core
{
	public interface IEARechnNrSequence
	{
		Anwender Anwender { get; }
	}
}
