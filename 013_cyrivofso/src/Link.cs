/*
 * Wraps a Windows shell shortcut file. Each constructor first forces a .lnk extension onto the
 * name, then opens a ShellShortcut for the resulting FullPath. The shortcut's settings are exposed
 * as properties that fall back to an empty or default value when no shortcut object exists. Create
 * writes the shortcut through Save. ReName keeps the .lnk ending before handing off to the File
 * rename. Dispose releases the shortcut before the base disposal.
 */
using System;
using System.Diagnostics; // s. ProcessWindowStyle below
using System.Windows.Forms; // s. Keys below
using System.Drawing;
using MSjogren.ShellLink;

namespace cyrivo.fso
{
  /// <summary>
  /// Create a windows  file link which "always" is named er <filename.lnk>.
  /// </summary>
  public class Link : File
  {
    /// <summary>
    /// Stays null if the ShellShortcut constructor throws; every getter below then returns a
    /// default and every setter does nothing.
    /// </summary>
    ShellShortcut _Shortcut = null;
    public Link(string path) : base(path) { pPerformExtension(); }
    public Link(FileFolderObject ffo) : base(ffo.FullPath)
    {
      pPerformExtension();

      if(ffo is File)
      {
        // pPerformExtension has already run, so the link for "C:\x\doc.txt" is "C:\x\doc.txt.lnk",
        // and it points back at "C:\x\doc.txt". A folder target is handled the same way.
        TargetPath = ffo.FullPath;
      }
      else
        if (ffo is Folder)
        {
          TargetPath = ffo.FullPath;
        }
    }
    public Link(string path, bool trimtosucced)
      : base(path, trimtosucced)
    { pPerformExtension(); }
    private void pPerformExtension()
    {
      if (fname != null) // fname == null may not cause exceptions
      {
        // The check ignores case, so "a.LNK" keeps its name while "a.txt" becomes "a.txt.lnk".
        if (this.Extension.ToLower() != ".lnk")
        {
            fname += ".lnk";
        }
      }
      try
      {
        // This has to come after the extension step so the shortcut is opened on the .lnk path.
        // Any exception is swallowed and leaves _Shortcut null.
        _Shortcut = new ShellShortcut(FullPath);
      }
      catch (Exception) { }
    }
    ~Link()
    {
      Dispose();
    }
    protected override void Dispose(bool disposing)
    {
      if (_Shortcut != null)
      {
        // Setting _Shortcut to null after disposing it means a second Dispose call, for example
        // from the finalizer, skips this block.
        _Shortcut.Dispose();
        _Shortcut = null;
      }
      base.Dispose(disposing);
    }
    public override enFileFolderItemType FileFolderItemType
    {
      // Reports Link rather than the File type that the base class would report.
      get { return enFileFolderItemType.Link; } // this differs from file being a link
    }
    #region icon
    public System.Drawing.Icon Icon
    {
      get { return (_Shortcut != null) ? _Shortcut.Icon : null; }
    }
    #endregion icon
    #region ShellShortcut
    public string TargetPath
    {
      get { return (_Shortcut != null) ? _Shortcut.Path : string.Empty; }
      set { if (_Shortcut != null) _Shortcut.Path = helper.String.IfNull(value); }
    }
    public string Arguments
    {
      get { return (_Shortcut != null) ? _Shortcut.Arguments : string.Empty; }
      set { if (_Shortcut != null) _Shortcut.Arguments = helper.String.IfNull(value); }
    }
    public string Description
    {
      get { return (_Shortcut != null) ? _Shortcut.Description : string.Empty; }
      set { if (_Shortcut != null) _Shortcut.Description = helper.String.IfNull(value); }
    }
    public string WorkingDirectory
    {
      get { return (_Shortcut != null) ? _Shortcut.WorkingDirectory : string.Empty; }
      set { if (_Shortcut != null) _Shortcut.WorkingDirectory = helper.String.IfNull(value); }
    }
    public string IconPath
    {
      get { return (_Shortcut != null) ? _Shortcut.IconPath : string.Empty; }
      set { if (_Shortcut != null) _Shortcut.IconPath =  helper.String.IfNull(value); }
    }
    public int IconIndex
    {
      get { return (_Shortcut != null) ? _Shortcut.IconIndex : 0; }
      set { if (_Shortcut != null) _Shortcut.IconIndex = value; }
    }
    public ProcessWindowStyle WindowStyle
    {
      // 0 casts to ProcessWindowStyle.Normal; for Hotkey below, 0 is Keys.None.
      get { return (_Shortcut != null) ? _Shortcut.WindowStyle : 0; }
      set { if (_Shortcut != null) _Shortcut.WindowStyle = value; }
    }
    public Keys Hotkey
    {
      get { return (_Shortcut != null) ? _Shortcut.Hotkey : 0; }
      set { if (_Shortcut != null) _Shortcut.Hotkey = value; }
    }
    #endregion
    public override enFileFolderOperationSucceed Create()
    {
      // The path string is validated before anything is written, so an invalid path returns its
      // negative code without touching the disk.
      enFileFolderOperationSucceed ffos = IsValidPathString;
      if (ffos < 0)
        return ffos;
      try
      {
        _Shortcut.Save(); // s. http://thecodeproject.com/cs/shortcuts/shellshortcut.asp 
        return enFileFolderOperationSucceed.Succeeded;
      }
      catch (Exception e)
      {
        return EnumFileFolderExceptions(e, FullPath);
      }
    }
    /// <summary>
    /// Both overloads always return Unknown, so the .lnk extension cannot be changed through this
    /// class.
    /// </summary>
    public override enFileFolderOperationSucceed ChangeExtension(string extension)
    { return enFileFolderOperationSucceed.Unknown; }
    public override enFileFolderOperationSucceed ChangeExtension(string extension, bool donotperform)
    { return enFileFolderOperationSucceed.Unknown; }
    public override enFileFolderOperationSucceed ReName(string newname)
    {
      return ReName(newname, false);
    }
    public override enFileFolderOperationSucceed ReName(string newname, bool donotperform)
    {
      if (string.IsNullOrEmpty(newname))
        return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
      // Unless the helper's slice of the name compares equal to ".lnk" under invariant
      // lower-casing, .lnk is appended before the base rename runs.
      if (helper.String.SubstringFrom(newname, 4).ToLower(System.Globalization.CultureInfo.InvariantCulture) != ".lnk")
        newname += ".lnk";
      return base.ReName(newname, donotperform);
    }
  }
}
