/*
 * Wraps one file path and carries out file operations on it: existence checks, rename, extension
 * change, copy and move, byte comparison, text writes, whole-file reads and image loading. Most
 * operations return an enFileFolderOperationSucceed code and turn caught exceptions into such
 * codes. The nested FileInformation builds file metadata on first use, and the FileInfo property
 * caches it until Dispose. Copy and move share one routine: it checks the destination, creates
 * missing folders, asks CopyMoveReplace subscribers what to do with an existing target, and
 * reports the result through CopyMoveComplete. Rename and ChangeExtension share a helper that
 * either changes only the in-memory name or moves the file on disk.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using cyrivo.helper;

namespace cyrivo.fso
{
    /// <summary>
    /// Builds on the base path object. Its fpath and fname fields hold the folder part and the name
    /// part, and a null or empty fpath means the object has no real location.
    /// </summary>
    public class File : FileFolderObject, IDisposable
    {        
        /// <summary>
        /// Metadata for one path, captured when the instance is built. The exists flag is taken as
        /// given and not checked again. Shell data is fetched lazily, and date, length and version
        /// values are read on every access.
        /// </summary>
        public class FileInformation : IDisposable
        {
            /// <summary>
            /// Four-part file version read from the file's version resource. Equality, ordering and
            /// hashing use only Major, Minor, Build and Revision; Description never takes part.
            /// </summary>
            public struct FileVersion
            {
                public readonly int Major; 
                public readonly int Minor;
                public readonly int Build;
                public readonly int Revision;
                public readonly string Description;
                public readonly bool HasVersion; 
                
                internal FileVersion(string fullpath)
                {
                    // Zero and empty defaults are set first, so an empty path or a failed lookup
                    // still leaves a usable value with HasVersion false.
                    Major = Minor = Build = Revision = 0;
                    HasVersion = false;
                    Description = string.Empty;
                    
                    // An empty path marks a missing file, and the version lookup is skipped
                    // entirely.
                    if (fullpath == string.Empty)return;
                    
                    try
                    {
                        FileVersionInfo fvi=FileVersionInfo.GetVersionInfo(fullpath);
                                    
                        Major = fvi.FileMajorPart;
                        Minor = fvi.FileMinorPart;
                        Build = fvi.FileBuildPart;
                        Revision = fvi.FilePrivatePart;
                        
                        Description = fvi.FileDescription;
                        
                        HasVersion = Major>0 | Minor>0 | Build>0 | Revision>0;
                    } 
                    catch (Exception ){}
                }
                
                public static bool operator ==(FileVersion fv1, FileVersion fv2)
                {
                    return fv1.Equals(fv2);
                }
                public static bool operator !=(FileVersion fv1, FileVersion fv2)
                {
                    return ! fv1.Equals(fv2);
                }
                
                public static bool operator >(FileVersion fv1, FileVersion fv2)
                {
                    if(fv1.Major<fv2.Major)return false;
                    if(fv1.Major>fv2.Major)return true;

                    if(fv1.Minor<fv2.Minor)return false;
                    if(fv1.Minor>fv2.Minor)return true;

                    if(fv1.Build<fv2.Build)return false;
                    if(fv1.Build>fv2.Build)return true;

                    if(fv1.Revision<fv2.Revision)return false;
                    if(fv1.Revision>fv2.Revision)return true;

                    return false;
                }
                public static bool operator >=(FileVersion fv1, FileVersion fv2)
                {
                    if (fv1.Equals(fv2))return true;
                    return fv1 > fv2;
                }
                /// <summary>
                /// Defined as neither greater nor equal, so the four operators stay consistent with
                /// Equals and &gt;.
                /// </summary>
                public static bool operator <(FileVersion fv1, FileVersion fv2)
                {
                    if(fv1>fv2)return false;
                    return ! (fv1==fv2);
                }
                public static bool operator <=(FileVersion fv1, FileVersion fv2)
                {
                    if (fv1.Equals(fv2)) return true;
                    return fv1 < fv2;
                }

                public override string ToString()
                {
                    return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Build, Revision);
                }
                
                public override bool Equals(object obj)
                {				
                    if (obj == null) return false;
                    if(!(obj is FileVersion))return false;
                    
                    FileVersion fv = (FileVersion)obj;				                
                    if (! (Major == fv.Major)) return false;
                    if (! (Minor == fv.Minor)) return false;
                    if (! (Build == fv.Build)) return false;
                    if (! (Revision == fv.Revision)) return false;

                    return true;
                }

                /// <summary>
                /// Hashes the dotted string, so two versions that are equal under Equals also get
                /// the same hash code.
                /// </summary>
                public override int GetHashCode()
                {
                    return ToString().GetHashCode();
                }
            }

            private FileInfo _fileinfo;
            private string _fullpath;
            private bool _exists;
            
            /// <summary>
            /// Set before the shell call, so the shell is queried at most once per instance, even
            /// if that query yields nothing.
            /// </summary>
            private bool _doneSHGFI;
            private string _FileType;
            /// <summary>
            /// Icon handle owned by this instance and released in Dispose.
            /// </summary>
            private Icon _icon32;

            internal FileInformation(string fullpath, bool exists)
            {
            	_doneSHGFI = false;
            	_FileType = string.Empty;
            	_icon32=null;
            	
                _exists = exists;
                _fullpath = fullpath;

                // No FileInfo is built for a missing file. Every getter below that depends on it
                // then returns a fallback value.
                if (exists)
                {
                    try
                    {
                        _fileinfo = new FileInfo(fullpath);
                    }
                    catch(Exception ){_fileinfo = null;}
                }
                else
                {
                    _fileinfo = null;
                }
            }
            
            /// <summary>
            /// Reads true when no metadata is available or reading fails. Setting it is silently
            /// ignored in those cases.
            /// </summary>
            public bool ReadOnly
            {
                get
                {
                    try
                    {
                        if (_fileinfo != null) return _fileinfo.IsReadOnly;
                    }
                    catch(Exception ){}
                    return true;
                }
                set
                {
                    try
                    {
                        if (_fileinfo != null) _fileinfo.IsReadOnly = value;
                    }
                    catch(Exception ){}
                }
            }

            /// <summary>
            /// The first access to FileType or AssociatedIcon32x32 fills both values with one shell
            /// query, and later calls return the cached results.
            /// </summary>
            public string FileType
            {
                get
                {
                    pSHGetFileInformation();
                    return _FileType;
                }
            }
            public Icon AssociatedIcon32x32
            {
                get
                {

                    pSHGetFileInformation();
                    return _icon32;
                }
            }
            public ExecutableType ExeType
            {
                get
                {
                    // The shell is not queried for a path known to be missing.
                    if (!_exists) return ExecutableType.Unknown;
                    
                    ExecutableType type;
                    Shell32.SHGetExeType(_fullpath, out type);
                    
                    return type;
                }
            }
            private void pSHGetFileInformation()
            {
                if (!_doneSHGFI)
                {
                    _doneSHGFI = true;
                    Shell32.SHGetFileInformation(_fullpath, ref _FileType,ref _icon32);
                }               
            }
            
            /// <summary>
            /// Returns 0 when there is no FileInfo, and -1 when reading the length throws (for
            /// instance after the file was removed).
            /// </summary>
            public long Length
            {
                get
                {
                    try
                    {
                        if (_fileinfo != null) return _fileinfo.Length;
                    }
                    catch(Exception ){return -1;}
                    return 0;
                }
            }

            /// <summary>
            /// Last write time in local time, or DateTime.MinValue when it cannot be read.
            /// </summary>
            public DateTime LastChange
            {
                get
                {
                    try
                    {
                        if (_fileinfo != null) return _fileinfo.LastWriteTime;
                    }
                    catch(Exception ){}
                    return DateTime.MinValue;
                }
            }

            public DateTime Created
            {
                get
                {
                    try
                    {
                        if (_fileinfo != null) return _fileinfo.CreationTime;
                    }
                    catch (Exception ) {}
                    return DateTime.MinValue;
                }
            }
            
            /// <summary>
            /// Builds a fresh FileVersion on each access, so every call reads the version resource
            /// from disk again. Comparing versions repeatedly costs one lookup per access.
            /// </summary>
            public FileVersion Version
            {
                get
                {                    
                    if (_exists)
                    { 
                        return new FileVersion(_fullpath);
                    }
                    
                    return new FileVersion(string.Empty);
                }
            }

            public override string ToString()
            {
                if (_fileinfo != null) return _fileinfo.ToString();
                return string.Empty;
            }            

            /// <summary>
            /// Releases only the shell icon. The FileInfo object holds no unmanaged resources.
            /// </summary>
            public void Dispose()
            {
                if (_icon32 != null)_icon32.Dispose();                
            }
        }

        #region Properties

        /// <summary>
        /// Custom accessors keep the delegates in private fields, so the raise helpers can check
        /// whether anyone subscribed before building event arguments.
        /// </summary>
        public event CopyMoveReplaceHandler CopyMoveReplace 
        {
        	add { _CopyMoveReplaceHandler += value; } 
        	remove { _CopyMoveReplaceHandler -= value; } 
        } 
        /// <summary>
        /// Raised once at the end of every copy or move attempt that gets past validation, with a
        /// result of Copy, Replaced, Skipped or None.
        /// </summary>
        public event CopyMoveCompleteHandler CopyMoveComplete 
        { 
        	add { _CopyMoveCompleteHandler += value; } 
        	remove { _CopyMoveCompleteHandler -= value; } 
        }
        
        /// <summary>
        /// Lazily built by the FileInfo property and cleared by Dispose. Its values reflect whether
        /// the file existed when it was first built.
        /// </summary>
        private FileInformation _FileInfo = null;
        private CopyMoveReplaceHandler _CopyMoveReplaceHandler = null;
        private CopyMoveCompleteHandler _CopyMoveCompleteHandler = null;

        #endregion

        #region Constructors

        public File(string path) : base(path)
        {
            // When the base constructor gives no file name, both parts are cleared. Exists then
            // returns false and Folder returns null.
            if (string.IsNullOrEmpty(fname))
            {
                fpath = fname = null;
            }
        }

        /// <summary>
        /// Joins folder and name with the platform separator before the path is parsed.
        /// </summary>
        public File(string folderpath, string filename) : this(folderpath + DirectorySeparatorChar() + filename) { }

        public File(string path, bool trimtosucced) : base(path, trimtosucced) { }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposing the cached FileInformation frees its icon. Setting the field to null makes the
        /// next FileInfo access build fresh metadata.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_FileInfo != null)
                {
                    _FileInfo.Dispose();
                    _FileInfo = null;
                }
            }
        }

        #endregion

        #region Methods

        #region base

        public override enFileFolderItemType FileFolderItemType { get { return enFileFolderItemType.File; } }

        public override enFileFolderOperationSucceed IsValidPathString
        {
            get
            {
                // A root path such as a bare drive can never name a file.
                if (IsRoot) return enFileFolderOperationSucceed.InvalidPathOrFileName;
                return base.IsValidPathString;
            }
        }

        public override bool Exists
        {
            get 
            {
                // Without a folder part there is nothing to look up on disk.
                if (string.IsNullOrEmpty(fpath))return false;
                return System.IO.File.Exists(FullPath); 
            }
        }

        /// <summary>
        /// Case-insensitive prefix test on this object's Path that only accepts a match on a whole
        /// directory segment. With Path "C:\data\sub" and folder "C:\data", the next character is a
        /// separator, so it returns true. With "C:\database" the next character is 'b', so it
        /// returns false. A folder that already ends with a separator is accepted at once.
        /// </summary>
        private bool pStartsWithFolder(string folder)
        {
            if (!Path.StartsWith(folder, true, null)) return false;
            if (Path.Length == folder.Length) return true;
            char last = folder[folder.Length - 1];
            if (last == System.IO.Path.DirectorySeparatorChar || last == System.IO.Path.AltDirectorySeparatorChar) return true;
            char next = Path[folder.Length];
            return next == System.IO.Path.DirectorySeparatorChar || next == System.IO.Path.AltDirectorySeparatorChar;
        }

        /// <summary>
        /// A file is "inside" another location when its folder path starts with that location. For
        /// a File argument the other file's folder (Path) is used, and for a Folder its FullPath.
        /// Invalid or empty paths and other object types give false.
        /// </summary>
        public override bool IsSubFolderOf(FileFolderObject filefolderobject)
        {
            if (IsValidPathString < 0) return false;
            if (filefolderobject.IsValidPathString < 0) return false;

            if (this.Path == string.Empty) return false;
            if (filefolderobject.Path == string.Empty) return false;

            if (filefolderobject is File)
            {
                if (pStartsWithFolder(filefolderobject.Path))
                {
                    return true;
                }

                return false;
            }

            if (filefolderobject is Folder)
            {
                if (pStartsWithFolder(filefolderobject.FullPath))
                {
                    return true;
                }

                return false;
            }

            return false;
        }
        
        #endregion

        public string Extension
        {
            get
            {
                // Returns an empty string when there is no name or the helper finds no extension
                // part. Otherwise the part is returned with a leading dot.
                if (string.IsNullOrEmpty(fname)) return string.Empty;
                string e = cyrivo.helper.String.SubstringFromRightmostOf(fname, '.');
                if (e == string.Empty) return string.Empty;
                return "." + e;
            }
        }
        public string FileName 
        { 
        	get
        	{
        	    if (string.IsNullOrEmpty(fname)) return string.Empty;
        	    return cyrivo.helper.String.SubstringToRightmostOf(fname, '.');
        	}
        }
        /// <summary>
        /// Creates a new Folder object for the folder part on each access.
        /// </summary>
        public Folder Folder 
        { 
        	get
        	{
        	    if (string.IsNullOrEmpty(fpath)) return null;
        	    return new Folder(fpath);
        	}
        }
        /// <summary>
        /// The first access captures the current existence of the file. Later changes on disk do
        /// not update the cached metadata until Dispose clears it.
        /// </summary>
        public FileInformation FileInfo
        {
            get
            {
                if (_FileInfo == null)
                {
                    _FileInfo = new FileInformation(FullPath, Exists);
                }

                return _FileInfo;
            }
        }

        public override enFileFolderOperationSucceed Delete()
        {
            return fDelete(FullPath, IsRoot);
        }
        /// <summary>
        /// Shared static form that can be called without an instance. Root paths are refused before
        /// any disk access, and exceptions are mapped to codes with the path for context.
        /// </summary>
        internal static enFileFolderOperationSucceed fDelete(string fullpath, bool isroot)
        {
            try
            {
                if (isroot)
                {
                    return enFileFolderOperationSucceed.NoRootOperation;
                }

                System.IO.File.Delete(fullpath);

                return enFileFolderOperationSucceed.Succeeded;
            }
            catch (Exception exc) { return EnumFileFolderExceptions(exc, fullpath); }
        }

        public override enFileFolderOperationSucceed ReName(string newname)
        {
            return ReName(newname, false);
        }
        /// <summary>
        /// Checks the new name in this order: null, empty after trimming, invalid characters,
        /// length, then unchanged. Renaming to the current name succeeds without touching the disk.
        /// </summary>
        public override enFileFolderOperationSucceed ReName(string newname, bool donotperform)
        {
            if (newname == null) return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
            newname = newname.Trim(); if (string.IsNullOrEmpty(newname)) return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
            if (cyrivo.helper.String.CharContains(newname, InvalidFileAndPathChars())) return enFileFolderOperationSucceed.InvalidPathOrFileChars;
            // The limit applies to the new name on its own, not to the full path. The full path is
            // checked next through the candidate File's IsValidPathString.
            if (newname.Length > 247) return enFileFolderOperationSucceed.PathTooLong;//(include directory-separator!)
            if (Name == newname) return enFileFolderOperationSucceed.Succeeded;

            // With no folder part there is no file on disk to move, so only the stored name
            // changes.
            if (fpath == null)
            {
                fname = newname;
                return enFileFolderOperationSucceed.Succeeded;
            }

            var fullpath = fpath + System.IO.Path.DirectorySeparatorChar + newname;
            File f = new File(fullpath);
            var res = f.IsValidPathString; if (res < 0) return res;

            return pPerformRename(donotperform, newname, f);
        }

        public override enFileFolderOperationSucceed Copy(string destfilepath)
        {
            return Copy(new File(destfilepath));
        }
        public override enFileFolderOperationSucceed Copy(FileFolderObject destfilefolder) { return pCopyMove(destfilefolder, true); }

        /// <summary>
        /// Shared core of Copy and Move. A Folder destination means the file keeps its name in that
        /// folder; a File destination gives the exact target path. Missing target folders are
        /// created first, and in that case no existing file is assumed. When a target file already
        /// exists, subscribers choose the replace mode, with All as the default when there are no
        /// subscribers.
        /// </summary>
        private enFileFolderOperationSucceed pCopyMove(FileFolderObject destfilefolder, bool copy)
        {
            if (!Exists) return enFileFolderOperationSucceed.FileOrDirNotFound;
            if (destfilefolder == null) return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
            var fres = destfilefolder.IsValidPathString; if (fres < 0) return fres;
            // Relative destinations are refused, since they would resolve against the current
            // working directory.
            if (!destfilefolder.IsPathRooted) return enFileFolderOperationSucceed.NoRelativePath;

            File fposexisting = null;

            bool exists = true;//default ok
            string path;

            if (destfilefolder is Folder)
            {
                //destination is folder
                if (!destfilefolder.Exists)
                {
                    exists = false;
                    fres = destfilefolder.Create();
                    if (fres != enFileFolderOperationSucceed.Succeeded)
                    {
                        return fres;
                    }
                }

                path = destfilefolder.FullPath + DirectorySeparatorChar() + Name;

                // Compares this file with the computed target path, so copying a file onto itself
                // is refused before any disk access.
                if (Equals(path)) return enFileFolderOperationSucceed.FileOrFolderAreTheSame;

                // Only checks for an existing file when the destination folder was already there.
                // A folder created just now cannot hold one.
                if (exists)
                {
                    fposexisting = new File(path);

                    exists = fposexisting.Exists;
                }


            }
            else
            {
                if (destfilefolder is File)
                {
                    //destination is file

                    if (Equals(destfilefolder)) return enFileFolderOperationSucceed.FileOrFolderAreTheSame;

                    // The target file's folder part is created first if missing. File.Copy and
                    // File.Move need the directory to exist.
                    Folder folder = new Folder(destfilefolder.Path);
                    if (! folder.Exists)
                    {
                        //may succeed, only at start no check needed!
                        exists = false;
                        fres = folder.Create();
                        if (fres != enFileFolderOperationSucceed.Succeeded)
                        {
                            return fres;
                        }
                    }

                    if (exists)
                    {
                        exists = destfilefolder.Exists;
                        // Keeps the destination as a File so the New mode below can read its
                        // version or timestamp.
                        fposexisting = (File)destfilefolder;
                    }

                    path = destfilefolder.FullPath;
                }
                else return enFileFolderOperationSucceed.Unknown;
            }

            if (exists)
            {
                var replaceMode = pRaiseOnCopyMoveReplace(destfilefolder.Path);

                //donot overwrite
                if (replaceMode == enFileFolderReplaceMode.Never)
                {
                    pRaiseOnCopyMoveComplete(destfilefolder.Path, enFileFolderCopyMoveResult.Skipped);
                    return enFileFolderOperationSucceed.AbortedOperation;
                }

                //select only newer
                if (replaceMode == enFileFolderReplaceMode.New)
                {
                    //propably recalc FileInformation

                    //doesent work with ini files with ?.?.?.?-version

                    if (FileInfo.Version.HasVersion)
                    {
                        if (FileInfo.Version <= fposexisting.FileInfo.Version)
                        {
                            pRaiseOnCopyMoveComplete(destfilefolder.Path, enFileFolderCopyMoveResult.None);
                            return enFileFolderOperationSucceed.Succeeded;
                        }
                    }
                    else
                    {
                        if (FileInfo.LastChange <= fposexisting.FileInfo.LastChange)
                        {
                            pRaiseOnCopyMoveComplete(destfilefolder.Path, enFileFolderCopyMoveResult.None);
                            return enFileFolderOperationSucceed.Succeeded;
                        }
                    }
                }
            }

            // "try" copy/move here
            try
            {
                if (copy)
                {
                    // Copy passes overwrite as true, because the replace decision has already been
                    // made above.
                    System.IO.File.Copy(FullPath, path, true);
                }
                else
                {
                    // Move never overwrites: an existing target ends with
                    // FileOrFolderAllreadyExists, whatever the replace mode.
                    if (exists)
                    {
                        pRaiseOnCopyMoveComplete(destfilefolder.Path, enFileFolderCopyMoveResult.None);
                        return enFileFolderOperationSucceed.FileOrFolderAllreadyExists;
                    }

                    System.IO.File.Move(FullPath, path);
                }

                //show succeed here
                pRaiseOnCopyMoveComplete(destfilefolder.Path, (exists ? enFileFolderCopyMoveResult.Replaced : enFileFolderCopyMoveResult.Copy));

                return enFileFolderOperationSucceed.Succeeded;
            }
            catch (Exception exc)
            {
                // A failed copy or move still raises the completion event (with None), so
                // listeners always get a closing notification.
                pRaiseOnCopyMoveComplete(destfilefolder.Path, enFileFolderCopyMoveResult.None);
                return EnumFileFolderExceptions(exc, FullPath);
            }
        }
        /// <summary>
        /// Sends the source folder, the destination path, the name and the length to handlers,
        /// which set ReplaceMode on the arguments. That value is read back after the handlers run.
        /// </summary>
        private enFileFolderReplaceMode pRaiseOnCopyMoveReplace(string vdestfilefolderpath)
        {
            if (_CopyMoveReplaceHandler != null)
            {
                var e = new CopyMoveReplaceEventArgs(Path, vdestfilefolderpath, Name, FileInfo.Length, 1, enFileFolderItemType.File);

                OnCopyMoveReplace(e);

                return e.ReplaceMode;
            }
            else
            {
                return enFileFolderReplaceMode.All;
            }
        }
        protected virtual void OnCopyMoveReplace(CopyMoveReplaceEventArgs e)
        {
            if (_CopyMoveReplaceHandler != null)
            {
                _CopyMoveReplaceHandler(this, e);
            }
        }
        private void pRaiseOnCopyMoveComplete(string vdestfilefolderpath, enFileFolderCopyMoveResult ffcmr)
        {
            if (_CopyMoveCompleteHandler != null)
            {
                OnCopyMoveComplete(new CopyMoveCompleteEventArgs(Path, vdestfilefolderpath, Name, FileInfo.Length, 1, enFileFolderItemType.File, ffcmr));
            }
        }
        protected virtual void OnCopyMoveComplete(CopyMoveCompleteEventArgs e)
        {
            if (_CopyMoveCompleteHandler != null)
            {
                _CopyMoveCompleteHandler(this, e);
            }
        }

        public override enFileFolderOperationSucceed Move(string destfilepath)
        {
            return pCopyMove(new File(destfilepath), false);
        }
        public override enFileFolderOperationSucceed Move(FileFolderObject destfilefolder) { return pCopyMove(destfilefolder, false); }


        /// <summary>
        /// Byte-by-byte content comparison. The same full path counts as equal without reading, and
        /// files of different length differ at once. Any read or open failure gives false. Both
        /// streams are closed in the finally block on every path.
        /// </summary>
        public override bool CompareTo(FileFolderObject file)
        {
            if (!Exists) return false;

            File f_with = file as File; if (f_with == null) return false;
            if (!f_with.Exists) return false;
            if (f_with.FullPath.Equals(FullPath)) return true;//both sides are the same

            FileStream foriginal = null;
            FileStream fcomparewith = null;
            int originalbyte = -1;
            int comparewithbyte = -1;
            bool issame = false;
            try
            {
                foriginal = new FileStream(FullPath, FileMode.Open, FileAccess.Read);
                fcomparewith = new FileStream(f_with.FullPath, FileMode.Open, FileAccess.Read);

                //1. check the length:
                if (foriginal.Length != fcomparewith.Length) return false;

                // Reads one byte from each stream per step until they differ or both reach the end
                // (-1). For "AB" against "AC" it stops at the second step, and issame becomes
                // false. If both hit -1 together, every byte matched.
                do
                {
                    originalbyte = foriginal.ReadByte();
                    comparewithbyte = fcomparewith.ReadByte();
                }
                while ((originalbyte == comparewithbyte) && (originalbyte != -1));

                issame = originalbyte == comparewithbyte;
            }
            catch (Exception ) { }
            finally
            {
                if (foriginal != null) foriginal.Close();
                if (fcomparewith != null) fcomparewith.Close();
            }
            return issame;
        }

        public override enFileFolderOperationSucceed Create()
        {
            //"try" create file and close;
            //so create empty

            if (Exists)
            {
                return enFileFolderOperationSucceed.FileOrFolderAllreadyExists;
            }

            try
            {
                // Creates an empty file, and the using block closes the handle right away so the
                // file is not left locked.
                using (System.IO.File.Create(FullPath))
                {
                    return enFileFolderOperationSucceed.Succeeded;
                }
            }
            catch (Exception exc) { return EnumFileFolderExceptions(exc, FullPath); }
        }

        public virtual enFileFolderOperationSucceed ChangeExtension(string extension) { return ChangeExtension(extension, false); }
        /// <summary>
        /// Checks the current path, cleans up the requested extension, and builds the new name from
        /// FileName plus the new extension. That candidate is validated before the shared rename
        /// helper runs, and an extension equal to the current one succeeds without action. A null
        /// extension is treated as empty.
        /// </summary>
        public virtual enFileFolderOperationSucceed ChangeExtension(string extension, bool donotperform)
        {
            var res = IsValidPathString; if (res < 0) return res;

            string oldext = Extension;
            extension = string.IsNullOrEmpty(extension) ? string.Empty : extension;

            //only one point: ".css"
            while (extension.StartsWith(".")) extension = cyrivo.helper.String.SubstringFrom(extension, '.');

            //does not contain space, is valid file chars: 
            if (extension.Contains(" ")) return enFileFolderOperationSucceed.InvalidPathOrFileChars;
            if (extension.Contains(".")) return enFileFolderOperationSucceed.InvalidPathOrFileChars;
            if (cyrivo.helper.String.CharContains(extension, InvalidFileAndPathChars())) return enFileFolderOperationSucceed.InvalidPathOrFileChars;

            //same extension
            if (Extension == "." + extension) return enFileFolderOperationSucceed.Succeeded;


            string ext = FileName + "." + extension;

            // When there is no folder part, the candidate path is just the new name.
            var fullpath = (!string.IsNullOrEmpty(this.Path) ? this.Path + System.IO.Path.DirectorySeparatorChar : string.Empty) + ext;
            File f = new File(fullpath);
            res = f.IsValidPathString;
            if (res < 0)
            {
                return res;
            }

            return pPerformRename(donotperform, ext, f);
        }


        /// <summary>
        /// With donotperform set, only the stored name changes. Otherwise an existing target is
        /// refused, and a missing source only updates the name. A present source is moved on disk,
        /// and the name field changes only after the move succeeds, so a failure leaves this object
        /// unchanged.
        /// </summary>
        private enFileFolderOperationSucceed pPerformRename(bool donotperform, string neufname, File file)
        {
            if (donotperform)
            {
                fname = neufname;

                return enFileFolderOperationSucceed.Succeeded;
            }

            if (file.Exists) return enFileFolderOperationSucceed.FileOrFolderAllreadyExists;
            if (! Exists)
            {
                fname = neufname;
                return enFileFolderOperationSucceed.Succeeded;
            }

            // "try" rename here
            try
            {
                System.IO.File.Move(FullPath, file.FullPath);
                fname = neufname;

                return enFileFolderOperationSucceed.Succeeded;
            }
            catch (Exception exc) { return EnumFileFolderExceptions(exc, file.FullPath); }
        }

        /// <summary>
        /// Passes the shell verb to the base helper; an empty argument means no extra target.
        /// </summary>
        public enFileFolderOperationSucceed Edit() { return fShellEx("edit", string.Empty); }
        public enFileFolderOperationSucceed Print() { return fShellEx("print", string.Empty); }
        public enFileFolderOperationSucceed Print(string printto) { return fShellEx("print", printto); }
        public enFileFolderOperationSucceed ShowProperties()
        {
        	return Shell32.ShowProperties(FullPath);
        }

        /// <summary>
        /// Encoding names are looked up by string through Encoding.GetEncoding. The no-encoding
        /// overloads use Windows-1252.
        /// </summary>
        public enFileFolderOperationSucceed WriteText(string text) { return pWriteText(text, Encoding.GetEncoding("windows-1252"), false); }
        public enFileFolderOperationSucceed WriteText(string text, Encoding encoding) { return pWriteText(text, encoding, false); }
        public enFileFolderOperationSucceed AppendText(string text) { return pWriteText(text, Encoding.GetEncoding("windows-1252"), true); }
        public enFileFolderOperationSucceed AppendText(string text, Encoding encoding) { return pWriteText(text, encoding, true); }
       
        /// <summary>
        /// The containing folder is created first, and any result other than Succeeded is returned
        /// without writing. WriteLine adds a line terminator after the text, both when overwriting
        /// and when appending.
        /// </summary>
        private enFileFolderOperationSucceed pWriteText(string text, Encoding encoding, bool append = true)
        {
            enFileFolderOperationSucceed eop = Folder.Create();
            if (eop != enFileFolderOperationSucceed.Succeeded) return eop;

            try
            {
                using (StreamWriter sw = new StreamWriter(FullPath, append, encoding))
                {
                    sw.WriteLine(text);
                }
            }
            catch (Exception exc) { return EnumFileFolderExceptions(exc, FullPath); }
            return enFileFolderOperationSucceed.Succeeded;
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream length cast to int. Any
        /// failure returns an empty array instead of null.
        /// </summary>
        public byte[] ReadFile()
        {
            FileStream fs = null;
            try
            {
                using (fs = new FileStream(FullPath, FileMode.Open, FileAccess.Read))
                {
                    int lenght = (int)fs.Length;
                    Byte[] bytes = new Byte[lenght];

                    lenght = fs.Read(bytes, 0, lenght);

                    fs.Close();

                    return bytes;
                }
            }
            catch (Exception) { return new byte[0]; }
            finally
            {
                if(fs != null)fs.Dispose();
            }
        }

        /// <summary>
        /// Returns null when the file is missing or the data is not a decodable image.
        /// </summary>
        public Image LoadImageFromFile()
        {
            if (!Exists) return null;

            // Image.FromFile locks file under Win2K

            FileStream fs = System.IO.File.OpenRead(FullPath);

            // Decoding from an in-memory copy closes the file before the Image is created. GDI+
            // needs the source stream to stay open for the whole life of the Image, so this stream
            // is not disposed here.
            MemoryStream tempStream = new MemoryStream();

            byte[] temp = new byte[fs.Length];
            fs.Read(temp, 0, (int)fs.Length);
            fs.Close();

            tempStream.Write(temp, 0, temp.Length);

            tempStream.Seek(0, SeekOrigin.Begin);

            try
            {
                return Image.FromStream(tempStream);
            }
            catch (Exception ) { return null; }
        }

        #endregion
    }
}
