/*
 * A profession known by its Name; ProfessionList creates one instance per type the Factory finds.
 */
namespace cyrivo.app.core
{
	public interface IProfession
	{
		string Name { get; }
	}
}
