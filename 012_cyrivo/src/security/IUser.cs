using System;
using cyrivo.app.core;

namespace cyrivo.security
{
	/// <summary>
	/// Ein Benutzer des Programms (der gespeicherte User und seine UserIdentity).
	/// </summary>
	public interface IUser
	{
		Guid Guid { get; }
		int UserID { get; }
		string Name { get; }
		string ProfessionName { get; }
		IProfession Profession { get; }
	}
}
