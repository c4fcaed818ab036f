/*
 * Connection settings of the DataStore: provider type, credentials, server or file location, and
 * the Firebird server type and character set.
 */
using DevExpress.Xpo.DB;

namespace cyrivo.app.ds
{
	/// <summary>
	/// Die Verbindungsdaten des DataStore.
	/// </summary>
	internal interface IDBConfiguration
	{
		ProviderType ProviderType { get; }
		string XpoProviderTypeString { get; }
		string UserID { get; }
		string Password { get; }
		string ServerName { get; }
		bool IsServer { get; }
		string DataBase { get; }
		/// <summary>
		/// Of all the members, only DSFolderPath has a setter.
		/// </summary>
		string DSFolderPath { get; set; }
		string DBFileName { get; }
		string DBFileFullQualifiedPath { get; }
		FirebirdServerType FirebirdServerType { get; }
		string CharSet { get; }
	}
}
