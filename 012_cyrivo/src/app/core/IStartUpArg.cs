/*
 * Start-up arguments: a validity flag, the user name, password and profession, and the person,
 * practice and practice address objects.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
	public interface IStartUpArg
	{
		bool IsValid { get; }
		string UserName { get; }
		string PassWord { get; }
		string Profession { get; }
		CYRIVOObject Person { get; }
		CYRIVOObject Praxis { get; }
		CYRIVOObject PraxisAdresse { get; }
	}
}
