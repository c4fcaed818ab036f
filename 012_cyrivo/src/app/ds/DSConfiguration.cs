/*
 * Locates the data store and its configuration file, datastore.configuration, relative to the
 * executable's folder, and loads, writes or deletes that file. DBConfiguration reads the file once
 * through DSConfigurationXML and caches the result. CreateConfiguration, called from
 * DSConfigurator, and JoinConfiguration both go through pSaveConfiguration. That method writes the
 * file next to the executable and, for a newly created store, also copies it into the chosen data
 * folder. Refusals and file failures are reported as DSConfigurationException.
 */
using System.Reflection;
using cyrivo.fso;

namespace cyrivo.app.ds
{
	public static class DSConfiguration
	{
		private static IDBConfiguration _DBConfiguration = null;
        public static readonly string DSFolderName = "DS";
        public static readonly string DSConfigFileName = "datastore.configuration";

        /// <summary>
        /// Returns false for null or a drive root. Any other folder counts as a data store only if
        /// it contains datastore.configuration.
        /// </summary>
        public static bool IsValidDSFolder(Folder folder)
        {
            if (folder == null)
            {
                return false;
            }
            if(folder.IsRoot)
            {
                return false;
            }
            return folder.File(DSConfigFileName).Exists;
        }

		/// <summary>
		/// An executable in C:\Prog\bin gives C:\Prog\DS: the DS folder sits beside the program
		/// folder, not inside it.
		/// </summary>
		public static Folder DSDefaultFolder
		{
			get{return app.core.AppConfiguration.App.EXEFolder.Parent.SubFolders(DSFolderName);}
		}

        public static Folder DSConfigFolder
        {
            get {return app.core.AppConfiguration.App.EXEFolder;}
        }
		public static bool IsConfigured
		{
            get { return true; }

		}

        public static Folder DSFolder
        {
            get
            {
                // The AlfaTest subfolder of the executable's folder. AppConfiguration's Error
                // folder and UserConfiguration's Benutzer folder are created under it.
                return app.core.AppConfiguration.App.EXEFolder.SubFolders("AlfaTest");
            }
        }
        internal static IDBConfiguration DBConfiguration
        {
            get
            {
                // Loaded once. pSaveConfiguration replaces the cache directly instead of
                // re-reading the file.
                if (_DBConfiguration == null && IsConfigured)
                {
                    _DBConfiguration = new DSConfigurationXML(DSConfigFolder.File(DSConfigFileName)).DBConfiguration;
                }
                return _DBConfiguration;
            }
        }

        internal static bool CreateConfiguration(IDBConfiguration dbConfiguration)
		{
			//
			// this is a local operation, no need to inform the server, because we don't have a server at this point
			//
			return pSaveConfiguration(dbConfiguration, false);
		}

		private static bool pSaveConfiguration(IDBConfiguration dbConfiguration, bool andocken = false)
		{
			File configFile = app.core.AppConfiguration.App.EXEFolder.File(DSConfigFileName);
			if (configFile.Exists)
			{
				// An existing configuration is never overwritten; it must be removed with
				// DeleteConfiguration first.
				throw new DSConfigurationException("Konfigurationsdatei existiert bereits: " + configFile.FullPath);
			}
            DSConfigurationXML conf = new DSConfigurationXML(new File(configFile.FullPath));
            // The cast requires the concrete DBConfiguration class; any other IDBConfiguration
            // implementation throws InvalidCastException here.
            conf.DBConfiguration = (DBConfiguration)dbConfiguration;
				if (!andocken)
				{

                    // Copies the file into DSFolderPath, so the data folder holds its own
                    // configuration for JoinConfiguration to read. Any result other than foNothing
                    // throws.
                    enFileFolderOperationSucceed result = configFile.Copy(new Folder(dbConfiguration.DSFolderPath));
					if (result != enFileFolderOperationSucceed.foNothing)
					{
						throw new DSConfigurationException(FileFolderObject.GetDescriptionForFileFolderOperationSucceed(result));
					}
				}
			_DBConfiguration = dbConfiguration;
			return true;
		}

		public static bool JoinConfiguration(Folder datenOrdner)
		{
			if (IsConfigured)
			{
				throw new DSConfigurationException("DataStore bereits konfiguriert!");
			}
			File configFile = datenOrdner.File(DSConfigFileName);
			if (!configFile.Exists)
			{
				throw new DSConfigurationException("Konfigurationsdatei existiert nicht: " + configFile.FullPath);
			}
            DBConfiguration conf = new DSConfigurationXML(configFile).DBConfiguration;
            // The folder the file was found in overrides any DSFolderPath stored in the file.
            conf.DSFolderPath = datenOrdner.FullPath;
        // Passing true skips the copy, because the file already lives in that folder.
        return pSaveConfiguration(conf, true);
		}


		public static bool DeleteConfiguration()
		{
			if (!IsConfigured)
			{
				throw new DSConfigurationException("Kein konfigurierter DataStore vorhanden!");
			}
            
			// Deletion also requires a signed-in user on the data portal, checked only after the
			// store is known to be configured.
			if (!DataPortal.IsAuthenticated)
			{
				throw new DSConfigurationException("Die Konfiguration kann nur von einem angemeldeten Benutzer gelöscht werden!");
			}
           

            // Deletes only the copy next to the executable; the copy in the data folder is left in
            // place.
            enFileFolderOperationSucceed r = DSConfigFolder.File(DSConfigFileName).Delete();
			if (r == enFileFolderOperationSucceed.foNothing)
			{
				return true;
			}
			throw new DSConfigurationException(FileFolderObject.GetDescriptionForFileFolderOperationSucceed(r));
		}
	}
}
