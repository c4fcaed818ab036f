namespace cyrivo.security
{
	/// <summary>
	/// Kennzeichen einer Programmerweiterung, die nur bestimmte Rollen öffnen dürfen
	/// (UserIdentity.IsAuthorised, UserConfiguration.TypeIsInRole).
	/// </summary>
	public interface ITypeRole
	{
	}

	public interface IAdministrator : ITypeRole
	{
	}

	public interface IOwner : ITypeRole
	{
	}

	public interface IOffice : ITypeRole
	{
	}

	public interface IAccountancy : ITypeRole
	{
	}
}
