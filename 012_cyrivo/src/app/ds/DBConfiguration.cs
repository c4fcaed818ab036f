/*
 * Describes how to reach the database for each supported XPO provider. An abstract base holds the
 * connection settings and maps a ProviderType to its XPO provider string and its default database
 * file name. One subclass per provider fills in that provider's defaults. GetDBConfiguration is
 * the factory that picks the subclass. The server-based providers derive from
 * DBConfigurationServer, which reports IsServer as true and lets callers set the server name. The
 * three switches cover the same five providers and throw NotImplementedException for any other
 * value.
 */
using System;
using System.Reflection;
using DevExpress.Xpo.DB;
using cyrivo.fso;

namespace cyrivo.app.ds
{
	//*******************
	internal abstract class DBConfiguration : IDBConfiguration
	{
		public const string XpoProviderTypeMSAccess = "MSAccess";
		public const string XpoProviderTypeMSSqlServer = "MSSqlServer";
		public const string XpoProviderTypeFirebird = "Firebird";
		public const string XpoProviderTypeSQLite = "SQLite";
		public const string XpoProviderTypeMySql = "MySql";

        public static readonly string DefaultDBFileName = "Therapie";

		public const string Mode = "Share Deny None";

		/// <summary>
		/// Set by each subclass constructor; the provider string and the file name are derived from
		/// it on every read.
		/// </summary>
		protected ProviderType _ProviderType;

		/// <summary>
		/// These defaults apply to every provider that doesn't override them: user "Admin", an
		/// empty server name and the database name "database".
		/// </summary>
		protected string _UserID = "Admin";
		protected string _ServerName = "";
		protected string _DataBase = "database";
		/// <summary>
		/// Empty until DSConfigurator.DSFolder or DSConfiguration.JoinConfiguration assigns it;
		/// DSConfigurator treats empty as "no folder".
		/// </summary>
		private string _DSFolderPath = "";

		protected FirebirdServerType _FirebirdServerType;
		protected string _CharSet;

		protected DBConfiguration()
		{
		}

		public static string GetTypeStringForProvider(ProviderType providerType)
		{
			switch (providerType)
			{
				case ProviderType.ProviderTypeFirebirdServer:
					return XpoProviderTypeFirebird;
				case ProviderType.ProviderTypeSQLite:
					return XpoProviderTypeSQLite;
				case ProviderType.ProviderTypeMSAccess:
					return XpoProviderTypeMSAccess;
				case ProviderType.ProviderTypeMSSqlServer:
					return XpoProviderTypeMSSqlServer;
				case ProviderType.ProviderTypeMySql:
					return XpoProviderTypeMySql;
				default:
					throw new NotImplementedException();
			}
		}
		/// <summary>
		/// SQLite gives "Therapie.sqlite" and Firebird "Therapie.fdb". The two server providers
		/// both get ".xxx", which DSConfigurator.FileExtension then reports.
		/// </summary>
		public static string GetDBNameForProvider(ProviderType providerType)
		{
			switch (providerType)
			{
				case ProviderType.ProviderTypeFirebirdServer:
					return DefaultDBFileName + ".fdb";
				case ProviderType.ProviderTypeSQLite:
					return DefaultDBFileName + ".sqlite";
				case ProviderType.ProviderTypeMSAccess:
					return DefaultDBFileName + ".mdb";
				case ProviderType.ProviderTypeMSSqlServer:
					return DefaultDBFileName + ".xxx";
				case ProviderType.ProviderTypeMySql:
					return DefaultDBFileName + ".xxx";
				default:
					throw new NotImplementedException();
			}
		}
        internal static DBConfiguration GetDBConfiguration(ProviderType providerType)
        {
            switch (providerType)
            {
                case ProviderType.ProviderTypeFirebirdServer:
                    return new DBConfigurationFirebirdServer();
                case ProviderType.ProviderTypeMSSqlServer:
                    return new DBConfigurationMSSqlServer();
                case ProviderType.ProviderTypeMSAccess:
                    return new DBConfigurationMSAccess();
                case ProviderType.ProviderTypeSQLite:
                    return new DBConfigurationSQLite();
                case ProviderType.ProviderTypeMySql:
                    return new DBConfigurationMySql();
                default:
                    // Unlike the other two switches, this exception names the unhandled provider.
                    throw new NotImplementedException(providerType.ToString());
            }
        }

		public ProviderType ProviderType 	{		get{return _ProviderType;}	}
		public string XpoProviderTypeString
		{			get{return GetTypeStringForProvider(_ProviderType);}	}
		public string UserID {get{return _UserID;} }
		/// <summary>
		/// Not stored per instance: every configuration returns the same value from MasterPassWord.
		/// </summary>
		public string Password {	get {return MasterPassWord.PassWord;} }

		public string ServerName { get {return _ServerName;} }
        /// <summary>
        /// This base answer covers the file providers, SQLite and MS Access; DBConfigurationServer
        /// overrides it to true.
        /// </summary>
        public virtual bool IsServer { get { return false; } }
		public string DataBase { get { return _DataBase;	} }
		public string DSFolderPath { get { return _DSFolderPath; } set { _DSFolderPath = value; }	}

		/// <summary>
		/// Recomputed from the provider on every read; with no setter, the file name always equals
		/// the provider's default.
		/// </summary>
		public string DBFileName
		{
			get
            {
                return GetDBNameForProvider(_ProviderType);
            }
		}
		/// <summary>
		/// Built from the executable folder's AlfaTest subfolder plus the fixed name Therapie.mdb.
		/// Neither ProviderType nor DSFolderPath enters into it.
		/// </summary>
		public string DBFileFullQualifiedPath
		{
			get
			{
                Folder exeFolder = app.core.AppConfiguration.App.EXEFolder;
                return exeFolder.SubFolders("AlfaTest").FullPath + FileFolderObject.DirectorySeparatorChar() + "Therapie.mdb" ;
							}
		}

		/// <summary>
		/// Only the Firebird constructor sets this and CharSet. Every other provider keeps the
		/// enum's default value and a null CharSet.
		/// </summary>
		public FirebirdServerType FirebirdServerType
		{
			get
			{
				return _FirebirdServerType;
			}
		}
		public string CharSet
		{
			get
			{
				return _CharSet;
			}
		}
	}
	//*******************
	internal abstract class DBConfigurationServer : DBConfiguration
	{
		/// <summary>
		/// The only way to set ServerName. File-based configurations have no such method and keep
		/// the empty default.
		/// </summary>
		public void SetServerName(string server)
		{
			_ServerName = server;
		}
        public override bool IsServer { get { return true; } }
        protected DBConfigurationServer()
        {
        }
    }
	//*******************
	internal class DBConfigurationFirebirdServer : DBConfigurationServer
	{
		/// <summary>
		/// Firebird defaults: the "GALVEFEN" user, the NONE charset and server mode.
		/// </summary>
		public DBConfigurationFirebirdServer()
		{
			_ProviderType = ProviderType.ProviderTypeFirebirdServer;
			_UserID = "GALVEFEN";
			_CharSet = "NONE";
			_FirebirdServerType = FirebirdServerType.Server;
		}
		public override bool IsServer
		{
			get
			{
				return true;
			}
		}
	}
	//*******************
	internal class DBConfigurationSQLite : DBConfiguration
	{
		public DBConfigurationSQLite()
		{
			_ProviderType = ProviderType.ProviderTypeSQLite;
		}
	}
	//*******************
	internal class DBConfigurationMSAccess : DBConfiguration
	{
		public DBConfigurationMSAccess()
		{
			_ProviderType = ProviderType.ProviderTypeMSAccess;
		}
	}
	//*******************
	internal class DBConfigurationMSSqlServer : DBConfigurationServer
	{
		public DBConfigurationMSSqlServer()
		{
			_ProviderType = ProviderType.ProviderTypeMSSqlServer;
		}
		public override bool IsServer
		{
			get
			{
				return true;
			}
		}
	}
	//*******************
	internal class DBConfigurationMySql : DBConfigurationServer
	{
		public DBConfigurationMySql()
		{
			_ProviderType = ProviderType.ProviderTypeMySql;
		}
		public override bool IsServer
		{
			get
			{
				return true;
			}
		}
	}
	/// <summary>
	/// The single password source for all DBConfiguration instances; being internal, it is visible
	/// only inside this assembly.
	/// </summary>
	internal class MasterPassWord
	{
		internal static string PassWord
		{
			get
			{
				return "MASTER_PASSWORD_PLACEHOLDER";
			}

		}
	}

	//*******************
}
