/*
 * Reads and stores the database configuration in an XML file, and opens and closes the global XPO
 * data layer from it. DSConfigurationXML builds a DBConfiguration on first read from the
 * "DBConfiguration" section and writes both settings back whenever one is assigned. DataPortal
 * sets XPO defaults once in its static constructor. ConnectToDS checks the configuration and
 * folder, builds a provider-specific connection string and installs XpoDefault.DataLayer.
 * DisConnectDS logs the user out before disposing that layer.
 */
using System;
using System.Data;

using DevExpress.Xpo;
using DevExpress.Xpo.DB;

using cyrivo.fso;
using cyrivo.security;

namespace cyrivo.app.ds
{
    /// <summary>
    /// Configurations helfer für die DS
    /// </summary>
    internal class DSConfigurationXML : fso.xml.XMLConfiguration
    {
        /// <summary>
        /// Cached configuration, built on the first get and replaced by the setter.
        /// </summary>
        private DBConfiguration _DBConfiguration = null;
        private string _Section = "DBConfiguration";

        public DSConfigurationXML(File file) : base(file) { }

        public DBConfiguration DBConfiguration
        {
            get
            {
                if (_DBConfiguration == null)
                {
                    if (!IsLoaded) { LoadFile(); }

                    // ProviderType is stored as its integer value, and the default is passed the
                    // same way; if parsing fails, providerType is left at the enum's zero value.
                    Enum.TryParse(GetSetting(_Section, "ProviderType", ((int)DSConfigurator.DefaultProviderType).ToString()), out ProviderType providerType);

                    _DBConfiguration = (DBConfiguration.GetDBConfiguration(providerType));
                    // A missing DSFolderPath setting yields an empty string.
                    _DBConfiguration.DSFolderPath = GetSetting(_Section, "DSFolderPath", "");
                }
                return _DBConfiguration;
            }
            set
            {
                // The cache is updated first, then both settings are written and the file is saved
                // at once, so the file always matches the last assigned configuration.
                _DBConfiguration = value;

                if (!IsLoaded) { LoadFile(); }

                SetSetting(_Section, "ProviderType", ((int)value.ProviderType).ToString());
                SetSetting(_Section, "DSFolderPath", value.DSFolderPath);

                SaveFile();
            }
        }
    }

    /// <summary>
    /// Zugriff auf die DS
    /// </summary>
    public static class DataPortal
    {
        /// <summary>
        /// Runs once before any DataPortal member is used, so the XPO defaults are in place before
        /// a data layer is created.
        /// </summary>
        static DataPortal()
        {
            pSetDefaults();
        }

        private static void pSetDefaults()
        {
            // Objects are not saved on EndEdit, and neither non-persistent property changes nor
            // per-property tracking mark objects modified; optimistic locking differences are
            // ignored on read.
            XPBaseObject.AutoSaveOnEndEdit = false;
            XpoDefault.IsObjectModifiedOnNonPersistentPropertyChange = false;
            XpoDefault.TrackPropertiesModifications = false;
            XpoDefault.OptimisticLockingReadBehavior = OptimisticLockingReadBehavior.Ignore;
        }

        /// <summary>
        /// Gibt an, ob ein aktueller Login vorliegt.
        /// </summary>
        public static bool IsAuthenticated
        {
            get
            {
                return UserMinister.IsAuthenticated;
            }
        }

        #region Verbindung

        /// <summary>
        /// Gibt an, ob die DS konfiguriert ist.
        /// </summary>
        public static bool IsConfiguredDS
        {
            get
            {
                return DSConfiguration.IsConfigured;
            }
        }
        
        /// <summary>
        /// Gibt an, ob es möglich ist, die DS zu öffnen.
        /// </summary>
        public static bool IsDSAvailable
        {
            get
            {
                // Existence is checked first, so IsValidDSFolder only runs on a folder that
                // exists.
                if (!DSConfiguration.DSFolder.Exists) { return false; }
                return DSConfiguration.IsValidDSFolder(DSConfiguration.DSFolder);
            }
        }

        /// <summary>
        /// Gibt an, ob wir z.Z. mit der DS verbunden sind.
        /// </summary>
        public static bool IsConnectedToDS
        {
            get
            {
                // Each null check guards the next dereference; the result is true only when the
                // connection state is Open.
                if (XpoDefault.DataLayer == null) { return false; }
                if (XpoDefault.DataLayer.Connection == null) { return false; }
                return XpoDefault.DataLayer.Connection.State == ConnectionState.Open;
            }
        }

        /// <summary>
        /// Stellt die Verbindung mit der DS her.
        /// </summary>
        public static bool ConnectToDS()
        {
            // Checks run in this order: configured, not yet connected, folder exists, folder
            // valid. Each failure throws DataPortalException instead of returning false.
            if (!DSConfiguration.IsConfigured)
            {
                throw new DataPortalException("DS nicht konfiguriert!");
            }
            if (IsConnectedToDS)
            {
                throw new DataPortalException("Die Verbindung besteht bereits!");
            }

            Folder DSFolder = DSConfiguration.DSFolder;

            if (!DSFolder.Exists)
            {
                throw new DataPortalException("Der DatenOrdner ist nicht erreichbar:\r\n" + DSFolder.FullPath);
            }

            //Check, ob DSFolder tatsächlich ein DS-Ordner ist
            if (!DSConfiguration.IsValidDSFolder(DSFolder))
            {
                throw new DataPortalException(string.Format("Der Ordner\r\n{0}\nist kein gültiger Daten-Ordner.", DSFolder.FullPath));
            }

            // DatabaseAndSchema lets XPO create a missing database and its tables on connect.
            XpoDefault.DataLayer = XpoDefault.GetDataLayer(pGetConnectionString(), AutoCreateOption.DatabaseAndSchema);

            // Reports whether the new data layer's connection is actually open.
            return IsConnectedToDS;
        }

        private static string pGetConnectionString()
        {
            IDBConfiguration dbconfig = DSConfiguration.DBConfiguration;

            // Firebird, SQLite and Access are addressed by DBFileFullQualifiedPath, while MySql
            // and MS SQL Server use DataBase; Firebird also passes the server name, server type
            // and charset.
            switch (dbconfig.XpoProviderTypeString)
            {
                case DBConfiguration.XpoProviderTypeFirebird:
                    return FirebirdConnectionProvider.GetConnectionString(dbconfig.ServerName, dbconfig.UserID, dbconfig.Password,
                                                                           dbconfig.DBFileFullQualifiedPath, dbconfig.FirebirdServerType, dbconfig.CharSet);
                case DBConfiguration.XpoProviderTypeSQLite:
                    return SQLiteConnectionProvider.GetConnectionString(dbconfig.DBFileFullQualifiedPath, dbconfig.Password);
                case DBConfiguration.XpoProviderTypeMySql:
                    return MySqlConnectionProvider.GetConnectionString(dbconfig.ServerName, dbconfig.UserID, dbconfig.Password,
                                                                           dbconfig.DataBase);
                case DBConfiguration.XpoProviderTypeMSSqlServer:
                    return MSSqlConnectionProvider.GetConnectionString(dbconfig.ServerName, dbconfig.UserID, dbconfig.Password,
                                                                           dbconfig.DataBase);
                case DBConfiguration.XpoProviderTypeMSAccess:
                    return AccessConnectionProvider.GetConnectionString(dbconfig.DBFileFullQualifiedPath, dbconfig.UserID, dbconfig.Password);
                default:
                    // An unknown provider string throws here, and the exception propagates out of
                    // ConnectToDS.
                    throw new DataPortalException("Nicht unterstützter Servertyp: " + dbconfig.XpoProviderTypeString);
            }
        }

        /// <summary>
        /// Beendet die Verbindung mit der DS.
        /// </summary>
        public static void DisConnectDS()
        {
            // Logout runs while the data layer still exists, because it saves the current user's
            // changes through the session and ends the global session.
            UserMinister.Logout();
            if (XpoDefault.DataLayer == null) { return; }
            ((IDisposable)XpoDefault.DataLayer).Dispose();
            // Clearing the layer makes IsConnectedToDS return false, so ConnectToDS can connect
            // again.
            XpoDefault.DataLayer = null;
        }
        #endregion
    }

    /// <summary>
    /// Exceptions on DataPortal towards DS
    /// </summary>
    public class DataPortalException : CYRIVOException
    {
        public DataPortalException(string message) : base(message)
        {
        }
    }
}
