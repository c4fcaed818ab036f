namespace cyrivo.app.ds
{
	/// <summary>
	/// Datenbank des DataStore; als Zahl in der datastore.configuration gespeichert.
	/// </summary>
	public enum ProviderType
	{
		ProviderTypeMSAccess,
		ProviderTypeMSSqlServer,
		ProviderTypeFirebirdServer,
		ProviderTypeSQLite,
		ProviderTypeMySql
	}
}
