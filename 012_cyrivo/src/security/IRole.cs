/*
 * Contract for a role that exposes only its name.
 */
namespace cyrivo.security
{
	public interface IRole
	{
		string Name { get; }
	}
}
