/*
 * Holds the application's folder layout in a lazily created singleton. The first read of App
 * builds the instance and then passes the extern-list folder and the error-log file to the base
 * library's loader and logger. The folder properties are recomputed on every read, and each read
 * creates its subfolders on disk. When creation yields no folder they throw
 * AppConfigurationException. The error folder hangs off DSConfiguration's data-store folder, which
 * in turn reads EXEFolder back through App.
 */
using System.Reflection;
using thp.t2t.xpo;
using cyrivo.app.ds;
using cyrivo.app.list;
using cyrivo.fso;
using cyrivo.security;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public sealed class AppConfiguration
    {
        public readonly string ExternListFolderName = "EL";
        public static readonly string ErrorFileName = "FehlerProtokoll.xml";

        private AppConfiguration()
        {
        }

        /// <summary>
        /// Nested's static constructor runs on the first read of Nested._Instance. The instance is
        /// therefore built on the first App access, not when ErrorFileName or other static members
        /// of AppConfiguration are used.
        /// </summary>
        private class Nested
        {
            internal static readonly AppConfiguration _Instance;
            static Nested()
            {
                _Instance = new AppConfiguration();
                // _Instance is already assigned at this point. ErrorFile reads
                // DSConfiguration.DSFolder, which reads App.EXEFolder again during this call, and
                // that nested read sees this same instance, not null.
                _Instance.pSetBaseLibraryFolders();
            }
            public Nested()
            {
            }
        }
        public static AppConfiguration App
        {
            get
            {
                return Nested._Instance;
            }
        }
        public Folder EXEFolder
        {
            // A host without an entry assembly (a COM client, a test runner) has this library's folder.
            get {return new File((Assembly.GetEntryAssembly() ?? typeof(AppConfiguration).Assembly).Location).Folder;}
        }

        public bool IsConfigured
        {
            get
            {
                return DSConfiguration.IsConfigured;
            }
        }

        public Folder ExternListFolder
        {
            get
            {
                Folder erf;
                // Failure is decided by the out folder erf, not by the result code r. A non-null
                // erf is returned whatever r reports, and r is used only to describe the error.
                enFileFolderOperationSucceed r = EXEFolder.CreateSubFolders(ExternListFolderName, out erf);
                if (erf == null)
                {
                    throw new AppConfigurationException("Ein Anwendungsordner konnte nicht erstellt werden: " + FileFolderObject.GetDescriptionForFileFolderOperationSucceed(r));
                }
                return erf;
            }
        }

        public Folder ErrorFolder
        {
            get
            {
                // Returns null and creates nothing when no data-store folder is available.
                // Otherwise an Error subfolder is ensured under it on every read.
                Folder dsFolder = DSConfiguration.DSFolder;
                if (dsFolder == null)
                {
                    return null;
                }
                Folder erf;
                enFileFolderOperationSucceed r = dsFolder.CreateSubFolders("Error", out erf);
                if (erf == null)
                {
                    throw new AppConfigurationException("Der Fehlerprotokoll-Ordner konnte nicht erstellt werden: " + FileFolderObject.GetDescriptionForFileFolderOperationSucceed(r));
                }
                return erf;
            }
        }

        public File ErrorFile
        {
            get{return ErrorFolder.File(ErrorFileName);}
        }

        /// <summary>
        /// The base library (015) reads the extern lists and writes the error log in these folders.
        /// </summary>
        private void pSetBaseLibraryFolders()
        {
            // This runs inside the static constructor. If either folder cannot be created, the
            // exception escapes type initialization and surfaces as a TypeInitializationException,
            // and every later App read rethrows it.
            ExternListData.Loader.Folder = ExternListFolder;
            CYRIVOExceptions.Logger.ErrorFile = ErrorFile;
        }

    }
}
