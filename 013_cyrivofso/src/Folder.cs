using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using cyrivo.helper;

namespace cyrivo.fso
{
  /// <summary>
  /// Wraps one folder path. Copy and replace state lives in instance fields shared by the recursive
  /// copy, so one instance should run only one Copy at a time. Dispose only stops watchers.
  /// </summary>
  public class Folder : FileFolderObject, IDisposable
  {
    #region delegates and events
    // to be able to trace copy/move process.
    private CopyMoveItemHandler _CopyMoveItemHandler = null;
    /// <summary>
    /// These fields back the events below and are also read directly. A null field means no
    /// listener, and the internal file handlers and pCancelCopyMove return early on it instead of
    /// raising.
    /// </summary>
    private CopyMoveReplaceHandler _CopyMoveReplaceHandler = null;
    private CopyMoveCompleteHandler _CopyMoveCompleteHandler = null;
    private CopyMoveCancelHandler _CopyMoveCancelHandler = null;
    private CopyMoveErrorHandler _CopyMoveErrorHandler = null;
    /// <summary>
    /// CopyMove events are raised for each item a file, a folder) at the time of operation 
    /// performed.<para>
    /// the eventhandler must/should return a CopyMoveItemEventArgs, from which you can 
    /// skip doing an operation for the item having raised the event.</para>
    /// </summary>
    /// <example>
    /// using cyrivo.fso;
    /// static void AnExampleCopyFromFolderAToFolderB()
    /// {
    ///   Folder folder_A = new Folder(&quot;&lt;path1&gt;&quot;);
    ///   folder_A.CopyMoveItem += new CopyMoveItemHandler(fCopyMoveItem);
    ///   folder_A.CopyMoveReplace += new CopyMoveReplaceHandler( fCopyMoveReplace);
    ///   string ffoInfo = folder_A.CopyTo(&quot;&lt;path2&gt;&quot;).ToString();
    ///   MessageBox.Show(String.Format(&quot;Copy performed\n{0}&quot;, ffoInfo));
    /// }
    /// 
    /// static void fCopyMoveItem(object sender, CopyMoveItemEventArgs e)
    /// {
    ///   if (e.FileFolderItemType = FileFolderItemType.File &amp;&amp; Path.GetExtension(e.Name) == &quot;.tmp&quot;)
    ///     e.Skip = true;
    /// }
    /// 
    /// static void fCopyMoveReplace(object sender, CopyMoveReplaceArgs e)
    /// {
    ///   if (MessageBox.Show(&quot;Replace file:\n\n&quot; + e.ToString(), 
    ///      &quot;Replace&quot;, MessageBoxButtons.YesNo) == DialogResult.No)
    ///     e.ReplaceMode = enFileFolderReplaceMode.Skip;
    ///   else
    ///     e.ReplaceMode = enFileFolderReplaceMode.All;  
    /// }
    /// </example> 
    public event CopyMoveItemHandler CopyMoveItem
    {
      add { _CopyMoveItemHandler += value; }
      remove { _CopyMoveItemHandler -= value; }
    }
    /// <summary>
    ///  CopyMove events are raised for each item, for which a conflict situation is detected.
    /// </summary> 
    /// <example>See CopyMoveItem for an example of usage</example>
    public event CopyMoveReplaceHandler CopyMoveReplace
    {
      add { _CopyMoveReplaceHandler += value; }
      remove { _CopyMoveReplaceHandler -= value; }
    }
    /// <summary>
    ///  To trace how things are going, for each item copied/moved
    /// </summary>
    public event CopyMoveCompleteHandler CopyMoveComplete
    {
      add { _CopyMoveCompleteHandler += value; }
      remove { _CopyMoveCompleteHandler -= value; }
    }
    /// <summary>
    /// To break off a CV- or MV-operation
    /// </summary>
    public event CopyMoveCancelHandler CopyMoveCancel
    {
      add { _CopyMoveCancelHandler += value; }
      remove { _CopyMoveCancelHandler -= value; }
    }
    /// <summary>
    /// To handle erronous situations at a CV- or MV-operation
    /// </summary>
    public event CopyMoveErrorHandler CopyMoveError
    {
      add { _CopyMoveErrorHandler += value; }
      remove { _CopyMoveErrorHandler -= value; }
    }
    /// <summary>
    /// The On... methods raise only when a listener exists. Derived classes can override them to
    /// intercept an event before listeners see it.
    /// </summary>
    protected virtual void OnCopyMoveReplace(CopyMoveReplaceEventArgs e)
    {
      if (_CopyMoveReplaceHandler != null)
        _CopyMoveReplaceHandler(this, e);
    }
    protected virtual void OnCopyMoveItem(CopyMoveItemEventArgs e)
    {
      if (_CopyMoveItemHandler != null)
        _CopyMoveItemHandler(this, e);
    }
    protected virtual void OnCopyMoveComplete(CopyMoveCompleteEventArgs e)
    {
      if (_CopyMoveCompleteHandler != null)
        _CopyMoveCompleteHandler(this, e);
    }
    protected virtual void OnCopyMoveCancel(CopyMoveCancelEventArgs e)
    {
      if (_CopyMoveCancelHandler != null)
        _CopyMoveCancelHandler(this, e);
    }
    protected virtual void OnCopyMoveError(CopyMoveErrorEventArgs e)
    {
      if (_CopyMoveErrorHandler != null)
        _CopyMoveErrorHandler(this, e);
    }
    #endregion
    #region watching folder events

    public event FileSystemEventHandler Changed;
    /// <summary>
    /// The sender passed on is the FileSystemWatcher, not this Folder. Changed fires for changes,
    /// creations and deletions alike; renames go only to Renamed. FileSystemWatcher raises on
    /// thread-pool threads, so handlers touching Windows Forms controls must marshal to the UI
    /// thread.
    /// </summary>
    protected virtual void OnChanged(object sender, FileSystemEventArgs e)
    {
      if (Changed != null)
        Changed(sender, e);
    }
    public event RenamedEventHandler Renamed;
    protected virtual void OnRenamed(object sender, RenamedEventArgs e)
    {
      if (Renamed != null)
        Renamed(sender, e);
    }
    #endregion watching folder events
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="path">A path as string initializing Folder</param>
    public Folder(string path) : base(path) { }
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="path">A path as string initializing Folder</param>
    /// <param name="trimtosucced">
    /// indicates wether to continue parsing when path contains
    /// illegal chars or legth is too long. If true, path will be trimmed up
    /// till illegal chars or to its max length.
    /// </param>
    public Folder(string path, bool trimtosucced) : base(path, trimtosucced) { }
    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="enfolderinitialize">special Folders</param>
    public Folder(enFolderInitialize enfolderinitialize)
    {
      // Every case sets _path and then parses it. A value outside the enum reaches the default and
      // throws.
      switch (enfolderinitialize)
      {
        case enFolderInitialize.FolderDesktop:
          _path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
          pParsePathSpecial();
          break;
        case enFolderInitialize.FolderDocuments:
          _path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          pParsePathSpecial();
          break;
        case enFolderInitialize.FolderProgram:
          _path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
          pParsePathSpecial();
          break;
        case enFolderInitialize.FolderApplicationData:
          _path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
          pParsePathSpecial();
          break;
        case enFolderInitialize.FolderLocalApplicationData:
          _path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
          pParsePathSpecial();
          break;
        case enFolderInitialize.CommonApplicationData:
          _path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
          pParsePathSpecial();
          break;
        case enFolderInitialize.FolderSystem:
          _path = Environment.SystemDirectory;
          pParsePathSpecial();
          break;
        case enFolderInitialize.FolderTemp:
          // GetTempPath can throw. A failure leaves fpath and fname null, which Exists reports as
          // false rather than throwing.
          try
          {
            _path = System.IO.Path.GetTempPath();
            pParsePathSpecial();
          }
          catch (Exception) { fpath = fname = null; }
          break;
        case enFolderInitialize.CreateSubFolderTemp:
          try
          {
            // Unlike the other cases, this one creates a folder on disk at construction time, so
            // every call leaves a fresh directory under the temp path.
            string newleafname = FileFolderObject.RandomFileOrFolderString();
            string pathtemp = FileFolderObject.PathStringTemp();
            // TrimEnd strips a trailing separator, so it does not end up in fpath; the leading one of a Unix
            // path stays.
            pathtemp = pathtemp.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar });
            // s. http://msdn2.microsoft.com/de-de/library/y0ywdh2f.aspx. 
            DirectoryInfo di = Directory.CreateDirectory(System.IO.Path.Combine(pathtemp, newleafname));
            // The path parts come from the created DirectoryInfo rather than from parsing, so
            // pParsePathSpecial is not called here.
            _path = di.FullName;
            fname = di.Name;
            fpath = pathtemp;
          }
          catch (Exception) { fpath = fname = null; }
          break;
        default:
          throw new NotImplementedException(enfolderinitialize.ToString());
      }
    }
    /// <summary>
    /// If constructor input is create from a special folder
    /// (s. Folder.Folder(enFolderInitialize)) the user input is not parsed, full
    /// path may contain illegal characters etc. Hence, we need to parse the path
    /// afterwards to set path[name] data properties appropriately.
    /// </summary>
    private void pParsePathSpecial()
    {
      IsValidPath(ref fpath, ref fname, _path);
    }
    /// <summary>
    /// Will call Dispose(true)
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // This object will be cleaned up by the Dispose method.
      // Therefore, you should call GC.SupressFinalize to
      // take this object off the finalization queue
      // and prevent finalization code for this object
      // from executing a second time.
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// Clears watchlist
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
      // Only watchers are released. With disposing false nothing is touched, since the watchers
      // are managed objects with their own finalization.
      if (disposing)
      {
        // Dispose managed resources.
        if (Watching)
          Watching = false;
      }
    }
    /// <summary>
    /// Returns an instance of a special folders
    /// </summary>
    /// <param name="specialFolder">input</param>
    /// <returns>Folder</returns>
    public static Folder SpecialFolder(enFolderInitialize specialFolder)
    {
      return new Folder(specialFolder);
    }
    /// <summary>
    /// Returns the Item type of a Folder
    /// </summary>
    public override enFileFolderItemType FileFolderItemType
    {
      get { return enFileFolderItemType.Folder; }
    }
    /// <summary>
    /// Indicates whether the folder exists
    /// </summary>
    public override bool Exists
    {
      get
      {
        // An empty or null fpath, as left by a failed temp initialization, counts as not existing
        // without touching the disk.
        if (string.IsNullOrEmpty(fpath)) return false;
        return Directory.Exists(FullPath);
      }
    }
    /// <summary>
    /// Checks for subfolder. As well files as folders in "subfolders" are treated as
    /// being a subfolder.
    /// </summary>
    /// <param name="filefolderobject">Reference file or folder</param>
    /// <returns>If this Folder is a subfolder of File || Folder</returns>
    public override bool IsSubFolderOf(FileFolderObject filefolderobject)
    {
      // "c:\dir" is no subfolder of "c:\di"
      if (IsValidPathString < 0)
        return false;
      if (filefolderobject.IsValidPathString < 0)
        return false;
      if (FullPath == string.Empty)
        return false;
      if (filefolderobject.Path == string.Empty)
        return false;
      // A file stands for its containing folder (Path), so this folder counts as a subfolder of
      // any file lying in it or in a folder above it.
      if (filefolderobject is File)
        return pStartsWithFolder(FullPath, filefolderobject.Path);
      // An equal FullPath also yields true, so a folder counts as a subfolder of itself.
      if (filefolderobject is Folder)
        return pStartsWithFolder(FullPath, filefolderobject.FullPath);
      return false;
    }
    /// <summary>
    /// Prefix match, case-insensitive in the current culture, that only accepts a boundary at a
    /// separator. "C:\di\x" under "C:\di" is true because the next char is '\'. "C:\dir" under
    /// "C:\di" is false because the next char is 'r'. Anything under "C:\" is true because the
    /// prefix already ends in a separator.
    /// </summary>
    private static bool pStartsWithFolder(string path, string folderpath)
    {
      if (!path.StartsWith(folderpath, StringComparison.CurrentCultureIgnoreCase))
        return false;
      if (path.Length == folderpath.Length)
        return true;
      char last = folderpath[folderpath.Length - 1];
      if (last == System.IO.Path.DirectorySeparatorChar || last == System.IO.Path.AltDirectorySeparatorChar)
        return true;
      char next = path[folderpath.Length];
      return next == System.IO.Path.DirectorySeparatorChar || next == System.IO.Path.AltDirectorySeparatorChar;
    }
    /// <summary>
    /// Indicates whether a file exists having the same name as folder
    /// </summary>
    public bool ExistsFileWithSameName
    {
      get
      {
        try
        {
          // Reaching the attribute check means no directory exists here. A non-negative attribute
          // value then means some other entry, a file, holds the name, while no entry at all reads
          // back negative. Any exception counts as no file.
          DirectoryInfo di = new DirectoryInfo(FullPath);
          if (di.Exists)
            return false;
          if (di.Attributes >= 0)
            return true;
          return false;
        }
        catch (Exception)
        {
          return false;
        }
      }
    }
    /// <summary>
    /// Deletes a folder (and all its items).<br />
    /// Delete would actively fail when a riddle file exists within a folder, that is, 
    /// a file having the same name as a folder.
    /// </summary>
    public override enFileFolderOperationSucceed Delete()
    {
      // A drive root is never deleted.
      if (IsRoot)
        return enFileFolderOperationSucceed.NoRootOperation;
      return pDelete(FullPath);
    }
    private enFileFolderOperationSucceed pDelete(string path)
    {
      try
      {
        // Recursive: removes all files and subfolders. Exceptions are turned into operation codes
        // instead of propagating.
        Directory.Delete(path, true);
        return enFileFolderOperationSucceed.Succeeded;
      }
      catch (Exception e)
      {
        return EnumFileFolderExceptions(e, path);
      }
    }
    /// <summary>
    /// Deletes all items of a folder.<br />
    /// Under circumstances fails to be performed. Therefore it should be tested with 
    /// Folder.Empty(), including exceptions.
    /// </summary>
    public enFileFolderOperationSucceed EmptyFolder()
    {
      // Non-recursive browse: only top-level entries are listed, and each subfolder is removed
      // whole by pDelete. The loop continues after a failure and returns the last nonzero code, so
      // earlier failures are overwritten by later ones.
      enFileFolderOperationSucceed _return = enFileFolderOperationSucceed.Succeeded;
      enFileFolderOperationSucceed ffos;
      WinFileFolderTree fft = new WinFileFolderTree();
      fft.FolderPath = FullPath;
      fft.BrowseRecursiv = false;
      fft.BrowseFileFolderTree();
      foreach (FileFolderTreeBase.FileFolderInfo item in fft.FileFolderHierachy)
      {
        // Entries of unknown type are left in place.
        if (item.Type == enFileFolderItemType.Unknown)
          continue;
        if (item.Type == enFileFolderItemType.Folder)
        {
          ffos = pDelete(item.FullPath);
        }
        else
        {
          ffos = cyrivo.fso.File.fDelete(item.FullPath, false);
        }
        if (ffos != enFileFolderOperationSucceed.Succeeded)
          _return = ffos;
      }
      return _return;
    }
    /// <summary>
    /// Creates a folder
    /// </summary>
    public override enFileFolderOperationSucceed Create()
    {
      // Checked before IsRoot, so an existing root reports Succeeded rather than NoRootOperation.
      if (Exists)
        return enFileFolderOperationSucceed.Succeeded;
      if (IsRoot)
        return enFileFolderOperationSucceed.NoRootOperation;
      try
      {
        // CreateDirectory also creates missing parent folders.
        Directory.CreateDirectory(FullPath);
        return enFileFolderOperationSucceed.Succeeded;
      }
      catch (Exception e)
      {
        return EnumFileFolderExceptions(e, FullPath);
      }
    }
    /// <summary>
    /// Create subfolders
    /// </summary>
    public enFileFolderOperationSucceed CreateSubFolders(string pathSubFolderLeaf)
    { return CreateSubFolders(new Folder(pathSubFolderLeaf)); }
    /// <summary>
    /// At (current) folder creates a subfolder (recursively).
    /// </summary>
    /// <param name="subFolderLeaf">path of subfolder</param>
    /// <returns>succeededPathCreateSubFolders</returns>
    public enFileFolderOperationSucceed CreateSubFolders(Folder subFolderLeaf)
    {
      // The leaf is relative and appended below this folder. "C:\a" with "b\c" creates "C:\a\b\c",
      // intermediate folders included. An existing target reports Succeeded.
      Folder subFolder;
      enFileFolderOperationSucceed ffos = pCheckSubFolders(subFolderLeaf, out subFolder);
      if (ffos < 0)
        return ffos;
      if (subFolder.Exists)
        return enFileFolderOperationSucceed.Succeeded;
      try
      {
        Directory.CreateDirectory(subFolder.FullPath);
        return enFileFolderOperationSucceed.Succeeded;
      }
      catch (Exception e)
      {
        return EnumFileFolderExceptions(e, subFolder.FullPath);
      }
    }
    /// <summary>
    /// Rules: this folder must be rooted and valid, the leaf must be unrooted and valid, and the
    /// joined path must be valid. subFolder stays null on every failure before the join.
    /// </summary>
    private enFileFolderOperationSucceed pCheckSubFolders(Folder subFolderLeaf, out Folder subFolder)
    {
      subFolder = null;
      if (!IsPathRooted)
        return enFileFolderOperationSucceed.InvalidPathOrFileName;
      enFileFolderOperationSucceed ffos = IsValidPathString;
      if (ffos < 0)
        return ffos;
      if (subFolderLeaf.IsPathRooted)
        return enFileFolderOperationSucceed.InvalidPathOrFileName;
      ffos = subFolderLeaf.IsValidPathString;
      if (ffos < 0)
        return ffos;
      subFolder = new Folder(FullPath + System.IO.Path.DirectorySeparatorChar + subFolderLeaf.FullPath);
      ffos = subFolder.IsValidPathString;
      if (ffos < 0)
        return ffos;
      return enFileFolderOperationSucceed.Succeeded;
    }
    /// <summary>
    /// Recursive subfolder creation and subfolder return.
    /// </summary>
    /// <param name="pathSubFolderLeaf">path subFolder</param>
    /// <param name="subfolder">paht return subFolder</param>
    /// <returns>enFileFolderOperationSucceeded</returns>
    public enFileFolderOperationSucceed CreateSubFolders(string pathSubFolderLeaf, out Folder subfolder)
    {
      enFileFolderOperationSucceed ffos = CreateSubFolders(pathSubFolderLeaf);
      subfolder = null;
      // subfolder stays null when creation fails.
      if (ffos >= 0)
      {
        subfolder = new Folder(FullPath + System.IO.Path.DirectorySeparatorChar + pathSubFolderLeaf);
      }
      return ffos;
    }
    /// <summary>
    /// Returns a subfolder; the folder is not created.
    /// </summary>
    /// <param name="pathSubFolderLeaf">path of subfolder</param>
    /// <param name="subfolder">returns subfolder</param>
    /// <returns>enFileFolderOperationSucceed</returns>
    public enFileFolderOperationSucceed SubFolders(string pathSubFolderLeaf, out Folder subfolder)
    {
      // On success the out value is replaced by a Folder built from the raw leaf string. On
      // failure it is null, or the joined Folder when only the joined path was invalid.
      enFileFolderOperationSucceed ffos = pCheckSubFolders(new Folder(pathSubFolderLeaf), out subfolder);
      if (ffos >= 0)
      {
        subfolder = new Folder(FullPath + System.IO.Path.DirectorySeparatorChar + pathSubFolderLeaf);
      }
      return ffos;
    }
    /// <summary>
    /// Returns a subfolder; the folder is not created.
    /// </summary>
    /// <param name="pathSubFolderLeaf">path of subfolder</param>
    /// <returns>Returns subfolder, null if path check fails</returns>
    public Folder SubFolders(string pathSubFolderLeaf)
    {
      Folder subfolder;
      enFileFolderOperationSucceed ffos = pCheckSubFolders(new Folder(pathSubFolderLeaf), out subfolder);
      if (ffos >= 0)
      {
        return new Folder(FullPath + System.IO.Path.DirectorySeparatorChar + pathSubFolderLeaf);
      }
      return null;
    }
    /// <summary>
    /// Returns the parent of current object
    /// </summary>
    public Folder Parent
    {
      // Path holds the containing folder, so this builds the parent. Each call returns a new
      // instance.
      get { return new Folder(Path); }
    }
    /// <summary>
    /// Renames a folder does not change parent of folder.
    /// Exceptions indicate if a folder with that name is allready existing etc.
    /// </summary>
    public override enFileFolderOperationSucceed ReName(string newname, bool donotperform)
    {
      // Rules for newname: null or blank after trimming gives InvalidPathOrFileStringNull, any
      // invalid path char gives InvalidPathOrFileChars, and more than 247 chars gives PathTooLong,
      // in line with the framework's limit of under 248 chars for directory names. The full new
      // path is checked afterwards.
      if (newname == null)
        return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
      newname = newname.Trim();
      if (string.IsNullOrEmpty(newname))
        return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
      if (helper.String.CharContains(newname, FileFolderObject.InvalidFileAndPathChars()))
        return enFileFolderOperationSucceed.InvalidPathOrFileChars;
      if (newname.Length > 247)
        return enFileFolderOperationSucceed.PathTooLong;
      // Without a parent path only the in-memory name changes; nothing on disk is touched.
      if (fpath == null)
      {
        fname = newname;
        return enFileFolderOperationSucceed.Succeeded;
      }
      string newPath = fpath + System.IO.Path.DirectorySeparatorChar + newname;
      Folder newFolder = new Folder(newPath);
      enFileFolderOperationSucceed ffos = newFolder.IsValidPathString;
      if (ffos < 0)
        return ffos;
      // Dry run: the new path is validated and the name adopted, but existence is not checked and
      // nothing is moved.
      if (donotperform)
      {
        fname = newname;
        return enFileFolderOperationSucceed.Succeeded;
      }
      if (newFolder.Exists)
      {
        return enFileFolderOperationSucceed.FileOrFolderAllreadyExists;
      }
      // A folder that is not on disk is renamed in memory only and reports success.
      if (!Exists)
      {
        fname = newname;
        return enFileFolderOperationSucceed.Succeeded;
      }
      try
      {
        // fname changes only after Move succeeds, so a failed rename leaves the object on the old
        // name.
        Directory.Move(FullPath, newFolder.FullPath);
        fname = newname;
        return enFileFolderOperationSucceed.Succeeded;
      }
      catch (Exception e)
      {
        return EnumFileFolderExceptions(e, newFolder.FullPath);
      }
    }
    /// <summary>
    /// Renames a folder does not change parent of folder.
    /// Exceptions indicate if a folder with that name is allready existing etc.
    /// </summary>
    public override enFileFolderOperationSucceed ReName(string newname)
    {
      return ReName(newname, false);
    }
    /// <summary>
    /// Copies a folder, including contents (i.e. files and subfolders) to new location.
    /// </summary>
    /// <param name="destfolderpath">path of destination folder</param>
    /// <returns>enFileFolderOperationSucceed</returns>
    public override enFileFolderOperationSucceed Copy(string destfolderpath)
    {
      return Copy(new Folder(destfolderpath));
    }
    /// <summary>
    /// Copies a filtered folder, including contents (i.e. files and subfolders) to new location.
    /// folders with no files (matching pattern) will not copied
    /// </summary>
    /// <param name="destfolder">destination folder</param>
    /// <param name="filesearchpattern">string[] filespattern: { "*.tmp", "*.txt" }</param>
    /// <param name="folderonly">set true if you do not want to copy files matching pattern - just folders</param>
    /// <returns>enFileFolderOperationSucceed</returns>
    public enFileFolderOperationSucceed Copy(FileFolderObject destfolder, string[] filesearchpattern, bool folderonly)
    {
      // The pattern and folder-only flag reach the tree browse through fields read by
      // Copy(FileFolderObject). They are reset afterwards so later plain copies take everything.
      _BrowseFolderOnly = folderonly;
      _FileSearchPattern = filesearchpattern;
      enFileFolderOperationSucceed ffos = Copy(destfolder);
      _BrowseFolderOnly = false;
      _FileSearchPattern = null;
      return ffos;
    }
    /// <summary>
    /// Copies a folder, including contents (i.e. files and subfolders) to new location.
    /// </summary>
    /// <param name="destfolder">path of destination</param>
    /// <returns>enFileFolderOperationSucceed</returns>
    public override enFileFolderOperationSucceed Copy(FileFolderObject destfolder)
    {
      // Replace, yes-to-all and cancel state start fresh for each copy.
      _ReplaceMode = enFileFolderReplaceMode.All;
      _YesToAll = false;
      _CancelCopyMove = false;
      enFileFolderOperationSucceed ffos = pCheckObject(destfolder);
      if (ffos != enFileFolderOperationSucceed.Succeeded)
        return ffos;
      // The folder itself is copied into the destination: "C:\src\data" copied to "D:\bak" goes to
      // "D:\bak\data". That target is checked with the same rules.
      Folder destFolderSubFolder = new Folder(destfolder.FullPath +
                                              FileFolderObject.DirectorySeparatorChar() + Name);
      ffos = pCheckObject(destFolderSubFolder);
      if (ffos != enFileFolderOperationSucceed.Succeeded)
        return ffos;

      WinFileFolderTree fft = new WinFileFolderTree();
      fft.FolderPath = FullPath;
      fft.BrowseFolderOnly = _BrowseFolderOnly;
      fft.FileSearchPattern = _FileSearchPattern;
      // The tree is read in full before copying starts, so entries appearing later are not copied.
      FileFolderTreeBase.FileFolderTree fftree = fft.BrowseFileFolderTree();
      // The result is the code of the last folder creation or file copy. Earlier failures are
      // reported only through CopyMoveError. If every item is skipped, Succeeded stands.
      _ffos = enFileFolderOperationSucceed.Succeeded;
      pCopySubFolder(destFolderSubFolder, fftree);
      if (_CancelCopyMove)
        return enFileFolderOperationSucceed.AbortedOperation;
      return _ffos;
    }
    /// <summary>
    /// Rules: this folder must exist. The destination must be non-null, valid, rooted and a Folder
    /// (anything else gives Unknown), and must not lie inside this folder.
    /// </summary>
    private enFileFolderOperationSucceed pCheckObject(FileFolderObject destfolder)
    {
      if (!Exists)
        return enFileFolderOperationSucceed.FileOrDirNotFound;
      if (destfolder == null)
        return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
      enFileFolderOperationSucceed ffos = destfolder.IsValidPathString;
      if (ffos < 0)
        return ffos;
      if (destfolder.IsPathRooted == false)
        return enFileFolderOperationSucceed.NoRelativePath;
      if (destfolder is Folder)
      {
        // Checked before Equals. With valid paths, an identical destination already passes
        // IsSubFolderOf and is reported as IsSubFolder.
        if (destfolder.IsSubFolderOf(this))
          return enFileFolderOperationSucceed.IsSubFolder;
        if (destfolder.Equals(this))
          return enFileFolderOperationSucceed.FileOrFolderAreTheSame;
      }
      else
      {
        return enFileFolderOperationSucceed.Unknown;
      }
      return enFileFolderOperationSucceed.Succeeded;
    }
    /// <summary>
    /// Walks the pre-read tree recursively. Cancel is polled before each item and asked of
    /// listeners after each successful folder creation or file copy. Errors raise CopyMoveError but
    /// do not stop the walk.
    /// </summary>
    private void pCopySubFolder(Folder destfolder, FileFolderTreeBase.FileFolderTree filefoldertree)
    {
      if (_CancelCopyMove)
        return;
      Folder destFolderNew;
      CopyMoveItemEventArgs evt;
      foreach (FileFolderTreeBase.FileFolderInfo fileItem in filefoldertree)
      {
        if (_CancelCopyMove)
        {
          break;
        }
        if (!_YesToAll)
          _ReplaceMode = enFileFolderReplaceMode.All;
        // for the case the folder has been changed (for yestoall)
        if (fileItem.Type == enFileFolderItemType.Folder)
        {
          evt = new CopyMoveItemEventArgs(fileItem.Path, destfolder.FullPath, fileItem.Name, fileItem.Size, fileItem.Index, enFileFolderItemType.Folder, false);
          OnCopyMoveItem(evt);
          // Skipping a folder also skips its whole subtree.
          if (evt.Skip)
          {
            continue;
          }
          destFolderNew = new Folder(destfolder + System.IO.Path.DirectorySeparatorChar.ToString() + fileItem.Name);
          _ffos = destFolderNew.Create();
          // A folder that could not be created is reported, and its subtree is not copied.
          if (_ffos != enFileFolderOperationSucceed.Succeeded)
          {
            OnCopyMoveError(new CopyMoveErrorEventArgs(fileItem.Path, destFolderNew.Path, fileItem.Name, fileItem.Size, fileItem.Index, _ffos, enFileFolderItemType.Folder));
          }
          else
          {
            pCancelCopyMove();
            if (_CancelCopyMove)
            {
              break;
            }
            if (fileItem.SubFolder != null)
              pCopySubFolder(destFolderNew, fileItem.SubFolder);
          }
        }
        else if (fileItem.Type == enFileFolderItemType.File)
        {
          evt = new CopyMoveItemEventArgs(fileItem.Path, destfolder.FullPath, fileItem.Name, fileItem.Size, fileItem.Index, enFileFolderItemType.File, false);
          OnCopyMoveItem(evt);
          if (evt.Skip)
          {
            continue;
          }
          using (File file = new File(fileItem.FullPath))
          {
            // _ReplaceMode is reset to All per item unless yes-to-all was answered. Skip therefore
            // only holds here after a yes-to-all with Skip, and every later file is then passed
            // over without calling Copy.
            if (_ReplaceMode != enFileFolderReplaceMode.Skip)
            {
              // The handlers are attached to this File only, which the using block disposes after
              // the copy.
              file.CopyMoveReplace += new CopyMoveReplaceHandler(pfile_CopyMoveReplace);
              file.CopyMoveComplete += new CopyMoveCompleteHandler(pfile_CopyMoveComplete);
              // Set before Copy so the replace and complete events raised during it carry this
              // item's tree index.
              _CopyMoveIndex = fileItem.Index;
              _ffos = file.Copy(destfolder);
              if (_ffos != enFileFolderOperationSucceed.Succeeded)
              {
                OnCopyMoveError(new CopyMoveErrorEventArgs(file.Path, destfolder.Path, file.Name, fileItem.Size, fileItem.Index, _ffos, enFileFolderItemType.File));
              }
              else
              {
                pCancelCopyMove();
                if (_CancelCopyMove)
                {
                  break;
                }
              }
            }
          }
        }
      }
    }
    private void pfile_CopyMoveComplete(object sender, CopyMoveCompleteEventArgs e)
    {
      if (_CopyMoveCompleteHandler == null)
        return;
      // string path, string pathdest, string name, long size, int index, enFileFolderItemType filefolderitemtype, 
      //             enFileFolderCopyMoveResult ffcmresult
      // CopyMove.fcms in Index is not correctly counted - is adjusted to being valid here
      OnCopyMoveComplete(new CopyMoveCompleteEventArgs(e.Path, e.PathDest, e.Name, e.Size, _CopyMoveIndex, e.FileFolderItemType, e.FileFolderCopyMoveResult));
    }
    /// <summary>
    /// The flag is cleared first, so with no CopyMoveCancel listener the copy is never cancelled.
    /// Listeners receive Cancel = false and set it to true to stop.
    /// </summary>
    private void pCancelCopyMove()
    {
      _CancelCopyMove = false;
      if (_CopyMoveCancelHandler == null)
        return;
      CopyMoveCancelEventArgs CopyMoveCancelArg = new CopyMoveCancelEventArgs(_CancelCopyMove);
      OnCopyMoveCancel(CopyMoveCancelArg);
      _CancelCopyMove = CopyMoveCancelArg.Cancel;
    }
    private void pfile_CopyMoveReplace(object sender, CopyMoveReplaceEventArgs e)
    {
      // Once yes-to-all was answered, the stored mode answers every later conflict without raising
      // CopyMoveReplace.
      if (_YesToAll)
      {
        e.ReplaceMode = _ReplaceMode;
      }
      else
      {
        // With no listener, e is left as the File set it, so its own default replace mode applies.
        if (_CopyMoveReplaceHandler == null)
          return;
        CopyMoveReplaceEventArgs CopyMoveReplaceArg = new CopyMoveReplaceEventArgs(e.Path, e.PathDest, e.Name, e.Size, _CopyMoveIndex, e.FileFolderItemType);
        OnCopyMoveReplace(CopyMoveReplaceArg);
        // The answer is kept for the per-item Skip check. Without YesToAll it is reset to All on
        // the next item.
        _ReplaceMode = CopyMoveReplaceArg.ReplaceMode;
        _YesToAll = CopyMoveReplaceArg.YesToAll;
        e.ReplaceMode = CopyMoveReplaceArg.ReplaceMode;
      }
    }
    /// <summary>
    /// Moves a folder to new location.
    /// </summary>
    /// <param name="destfolderpath">path of destination</param>
    /// <returns>enFileFolderOperationSucceed</returns>
    public override enFileFolderOperationSucceed Move(string destfolderpath)
    {
      return Move(new Folder(destfolderpath));
    }
    /// <summary>
    /// Moves a folder to new location.
    /// </summary>
    /// <param name="destfolder">Folder object containing path of destination</param>
    /// <returns>enFileFolderOperationSucceed</returns>
    public override enFileFolderOperationSucceed Move(FileFolderObject destfolder)
    {
      // Same checks as Copy. In addition, the target "dest\Name" must not exist, a root is never
      // moved, and a source on an unknown or CD-ROM drive is refused.
      enFileFolderOperationSucceed ffos = pCheckObject(destfolder);
      if (ffos != enFileFolderOperationSucceed.Succeeded)
        return ffos;
      Folder destFolderSubFolder = new Folder(destfolder.FullPath +
                                              FileFolderObject.DirectorySeparatorChar() + Name);
      ffos = pCheckObject(destFolderSubFolder);
      if (ffos != enFileFolderOperationSucceed.Succeeded)
        return ffos;
      if (destFolderSubFolder.Exists)
        return enFileFolderOperationSucceed.FileOrFolderAllreadyExists;
      if (IsRoot)
        return enFileFolderOperationSucceed.NoRootOperation;
      // DriveType is that of this source folder.
      enDriveType edt = DriveType;
      if (edt == enDriveType.Unknown || edt == enDriveType.CDRom)
        return enFileFolderOperationSucceed.ImpossibleOperation;
      // The destination is created before CopyMoveItem is raised, so it exists even when a
      // listener then skips. Its result is not checked.
      destfolder.Create();
      // Move raises a single item event for the whole folder, with size 0 and index 1. No replace,
      // complete or cancel events follow.
      CopyMoveItemEventArgs evt = new CopyMoveItemEventArgs(FullPath, destFolderSubFolder.FullPath, Name, 0, 1, enFileFolderItemType.Folder, false);
      OnCopyMoveItem(evt);
      if (evt.Skip)
        return enFileFolderOperationSucceed.AbortedOperation;
      try
      {
        // Directory.Move works within one volume. A destination on another drive throws and comes
        // back as an error code.
        Directory.Move(FullPath, destFolderSubFolder.FullPath);
        return enFileFolderOperationSucceed.Succeeded;
      }
      catch (Exception e)
      {
        return EnumFileFolderExceptions(e, FullPath);
      }
    }
    /// <summary>
    /// Check wether this folder is the same as another one
    /// </summary>
    public override bool CompareTo(FileFolderObject folder)
    {
      // Both folders must exist. The paths are compared ordinally, so "C:\A" and "C:\a" do not
      // match.
      if (!(Exists))
        return false;
      if (folder is Folder)
      {
        Folder _folder = folder as Folder;
        if (!_folder.Exists)
          return false;
        if (_folder.FullPath.Equals(FullPath))
          return true;
      }
      return false;
    }
    /// <summary>
    /// Returns a new file object, provided that the current folder exists 
    /// </summary>
    /// <param name="filename">str</param>
    /// <returns>File</returns>
    public File File(string filename)
    {
      // Only the path string is checked; the folder need not exist on disk.
      if (string.IsNullOrEmpty(filename))
        return null;
      if (IsValidPathString < 0)
        return null;
      return new File(FullPath, filename);
    }
    /// <summary>
    /// opens explorer with this folder selected. the Explorer will not be opened if
    /// a shell extension is opened, that will not accept explore folder at startup
    /// </summary>
    /// <returns>enFileFolderOperationSucceed</returns>
    public enFileFolderOperationSucceed Explore()
    {
      return fShellEx("explore", string.Empty);
    }
    /// <summary>
    /// opens a search file dialog and search for this folder (not for files inside!).
    /// s. http://support.microsoft.com/default.aspx scid=kb;EN-US;231000.
    /// </summary>
    /// <returns>enFileFolderOperationSucceed</returns>
    public enFileFolderOperationSucceed FindInExplorer()
    {
      return fShellEx("find", string.Empty);
    }
    /// <summary>
    /// Watch folder for file changes. One FileSystemWatcher is created for
    /// each pattern. Wildcards can be used, hence "*.*" is legal and recommended.
    /// </summary>
    /// <param name="filewatchpattern">file patterns to be watched</param>
    /// <param name="includesubfolders">indiactes whether to include subfolders</param>
    /// <returns>whether watching could be startet (folder exists and at least
    /// one pattern is watched)</returns>
    public bool Watch(string[] filewatchpattern, bool includesubfolders)
    {
      // If already watching, this returns true without applying the new patterns or subfolder
      // setting. Set Watching to false first to change them.
      if (Watching)
        return true;
      return pStartWatcher(filewatchpattern, includesubfolders);
    }
    /// <summary>
    /// Creates file watchers for Folder
    /// </summary>
    private bool pStartWatcher(string[] filewatchpattern, bool includesubfolders)
    {
      // One watcher per non-blank pattern. A watcher that fails to start is dropped, so the result
      // is true if at least one pattern is watched.
      if (!Exists)
        return false;
      if (_WatchList == null)
      {
        _WatchList = new List<FileSystemWatcher>();
      }
      FileSearchList.SearchPatternCleanUp(ref filewatchpattern);
      foreach (string pattern in filewatchpattern)
      {
        if (string.IsNullOrEmpty(pattern))
          continue;
        // Whitespace-only patterns are skipped.
        if (pattern.Trim().Length > 0)
        {
          FileSystemWatcher fsw = null;
          try
          {
            fsw = new FileSystemWatcher(FullPath);
            fsw.Changed += new FileSystemEventHandler(OnChanged);
            fsw.Created += new FileSystemEventHandler(OnChanged);
            fsw.Deleted += new FileSystemEventHandler(OnChanged);
            fsw.Renamed += new RenamedEventHandler(OnRenamed);
            fsw.Filter = pattern;
            fsw.IncludeSubdirectories = includesubfolders;
            // Security and attribute changes also raise Changed, not only content writes.
            fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName |
              NotifyFilters.Attributes | NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.Security;
            // Events start only after the filter and options are set, so none arrive under the
            // defaults.
            fsw.EnableRaisingEvents = true;
            _WatchList.Add(fsw); // Fileobject
          }
          catch (Exception) { fsw = null; }
        }
      }
      return _WatchList.Count > 0;// if == 0 ==> false;
    }
    /// <summary>
    /// Indicates wether folder is watched. To stop watching set Watching to false.
    /// To start watching set Watching to true or invoke Watch(...).
    /// </summary>
    public bool Watching
    {
      // True while at least one watcher is running.
      get
      {
        if (_WatchList == null)
          return false;
        if (_WatchList.Count < 1)
          return false;
        return true;
      }
      set
      {
        // Each watcher is disposed and the list nulled, so a later start builds a new list.
        if (value == false)
        {
          if (_WatchList == null)
            return;
          foreach (FileSystemWatcher fsw in _WatchList)
          {
            fsw.EnableRaisingEvents = false;
            fsw.Dispose();
          }
          _WatchList = null;
        }
        else
        {
          // Old watchers are disposed first. Setting true always restarts with "*.*" including
          // subfolders, discarding earlier patterns.
          Watching = false;
          pStartWatcher(new string[] { "*.*" }, true);
        }
      }
    }
    /// <summary>
    /// Opens a dialog and returns folder selected
    /// </summary>
    public static Folder OpenFolderDialog(OpenFolderDialogArgs e)
    {
      // Returns null when the dialog is cancelled. Empty argument strings leave the dialog's own
      // defaults; e itself must not be null.
      Folder _Folder = null;
      using (OpenFolderDialog ofd = new OpenFolderDialog())
      {
        if (!string.IsNullOrEmpty(e.DefaultFolder))
          ofd.DefaultFolder = e.DefaultFolder;
        if (!string.IsNullOrEmpty(e.InitialFolder))
          ofd.InitialFolder = e.InitialFolder;
        if (!string.IsNullOrEmpty(e.Caption))
          ofd.Caption = e.Caption;
        if (ofd.ShowDialog(e.WinForm) == DialogResult.OK)
          _Folder = new Folder(ofd.Folder);
      }
      return _Folder;
    }
    //------------------------------------------- setup
    private enFileFolderReplaceMode _ReplaceMode = enFileFolderReplaceMode.All;
    /// <summary>
    /// Copy state shared by the recursion and reset at each Copy.
    /// </summary>
    private bool _YesToAll = false;
    private bool _CancelCopyMove = false;
    private int _CopyMoveIndex; // to keep track of index, while we are going through subfolders.

    private bool _BrowseFolderOnly = false;
    private string[] _FileSearchPattern = null;
    private enFileFolderOperationSucceed _ffos;
    private List<FileSystemWatcher> _WatchList = null;

    /// <summary>
    /// Special folders
    /// </summary>
    public enum enFolderInitialize
    {
      /// <summary>
      /// Values must stay distinct: the constructor switches on them, and two names sharing a value
      /// would be duplicate case labels. FolderTemp and CreateSubFolderTemp are not special-folder
      /// ids.
      /// </summary>
      FolderSystem = (int)Environment.SpecialFolder.System,
      FolderProgram = (int)Environment.SpecialFolder.ProgramFiles,
      FolderDocuments = (int)Environment.SpecialFolder.Personal,
      FolderDesktop = (int)Environment.SpecialFolder.DesktopDirectory,
      FolderApplicationData = (int)Environment.SpecialFolder.ApplicationData,
      FolderLocalApplicationData = (int)Environment.SpecialFolder.LocalApplicationData,
      CommonApplicationData = (int)Environment.SpecialFolder.CommonApplicationData,
      FolderTemp = 0,
      /// <summary>
      /// folder pathTemp but new (random) leaf are created Folder to this instance is pathTemp
      /// and leaf is the newly created subfolder of pathTemp. 
      /// </summary>
      CreateSubFolderTemp = 1
    }
  }
}
