using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security;

using cyrivo.helper;

namespace cyrivo.fso
{
	/// <summary>
	/// Basisklasse für Datei- und Ordnerobjekte. Sie enthält die Basisinformationen zum Pfad, auch wenn die Datei oder der Ordner nicht vorhanden ist
	/// Der FullPath wird immer als Konstante angesehen selbst wenn das Original-Objekt nicht mehr vorhanden ist
	/// </summary>
	public abstract class FileFolderObject : System.ICloneable
	{
		protected string fpath = null;
		protected string fname = null;
		internal string _path = null;

		
		#region Constructor
		internal FileFolderObject()
		{
		}


		/// <summary>
		/// Constructor prüft den Pfad mit IsValidPath
		/// path darf NULL sein
		/// </summary>
		public FileFolderObject(string path)
		{
			_path = path;

			string fnpath = null;
			string fnname = null;
			// A negative enum value marks a failure; on failure fpath and fname stay null, so
			// Path, Name and FullPath fall back to empty strings.
			if ((int)IsValidPath(ref fnpath, ref fnname, path) >= 0)
			{
				fpath = fnpath;
				fname = fnname;
			}
		}


		public FileFolderObject(string path, bool trimtosucceed)
		{
			_path = path;

			string fnpath = path;
			// With trimming, the cleaned string is validated but _path keeps the raw input, so
			// InputPathString and IsValidPathString still see the untrimmed text.
			if (trimtosucceed) fnpath = TrimFileFolderNames(path);

			 string fnpath1 = null;
			 string fnname1 = null;

			if ((int)IsValidPath(ref fnpath1, ref fnname1, fnpath) >= 0)
			{
				fpath = fnpath1;
				fname = fnname1;
			}
		}
		
		internal enFileFolderOperationSucceed IsValidPath(ref string refpath, ref string refname, string pathinput)
		{
			refpath = refname = null;

			if (pathinput == null) return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;
			if (pathinput == string.Empty) return enFileFolderOperationSucceed.InvalidPathOrFileStringEmpty;
			// On Unix the alternative separator is the separator itself and so no error.
			if (System.IO.Path.AltDirectorySeparatorChar != System.IO.Path.DirectorySeparatorChar
				&& pathinput.Contains(System.IO.Path.AltDirectorySeparatorChar.ToString()))
				return enFileFolderOperationSucceed.InvalidPathOrFileNameAltDirSepChar;

			// IsRoot reads _path, not pathinput, so this shortcut depends on _path being set
			// before the call; both constructors assign it first.
			if (this.IsRoot == true)
			{
				refpath = pathinput;
				refname = string.Empty;
				return enFileFolderOperationSucceed.Succeeded;
			}


			string root;
			string mid;
			
			switch (GetRootType(pathinput))
			{
				case enRootType.Drive:
					// A drive path keeps "C:\" (3 chars) as root when longer than two chars, else
					// just "C:"; e.g. "C:\a\b" gives root "C:\" and mid "a\b", so the split never
					// sees the leading separator.
					int add_i = (pathinput.Length > 2 ? 3 : 2);
					root = pathinput.Substring(0, add_i);
					mid = pathinput.Substring(add_i);
					break;
				case enRootType.UNC:
					root = pathinput.Substring(0, 2);
					mid = pathinput.Substring(2);
					break;
				case enRootType.Unix:
					root = pathinput.Substring(0, 1);
					mid = pathinput.Substring(1);
					break;
				default:
						root = string.Empty;
						mid = pathinput;
						break;
			}
	
			string[] parts = mid.Split(System.IO.Path.DirectorySeparatorChar);
			int pl;
			for (int i = 0; i < parts.Length; i++)
			{
				pl = parts[i].Length;
				// Any leading or trailing space or dot in a segment rejects the whole path instead
				// of being trimmed; "a\b.\c" fails here because "b." shrinks to "b".
				parts[i] = parts[i].Trim(' ', '.');
				if (pl > parts[i].Length)
				{
					return enFileFolderOperationSucceed.InvalidPathOrFileName;
				}

				// An empty segment comes from a doubled or trailing separator, e.g. "a\\b" or
				// "a\", and is rejected.
				if (parts[i] == string.Empty)
				{
					return enFileFolderOperationSucceed.InvalidPathOrFileName;
				}

				// pl still holds the untrimmed length, so this check only fires once the trim
				// above left the segment unchanged; any removed invalid char then reports
				// InvalidPathOrFileChars.
				parts[i] = cyrivo.helper.String.Replace(parts[i], InvalidFileAndPathChars(), string.Empty);
				if (pl > parts[i].Length)
				{
					return enFileFolderOperationSucceed.InvalidPathOrFileChars;
				}		
		
			}

			
			// Filename and folder string is checked for all illegal characters ans sheme ok

			if (pathinput.Contains(System.IO.Path.DirectorySeparatorChar.ToString()) == false)
			{
				try
				{
					refpath = string.Empty;
					refname = System.IO.Path.GetFileName(pathinput);
					return enFileFolderOperationSucceed.Succeeded;
				}
				catch (System.Exception)
				{
					refpath = refname = null;
					return enFileFolderOperationSucceed.InvalidPathOrFileChars;
				}
			}
			else
			{
				try
				{
					refname = System.IO.Path.GetFileName(pathinput);
				}
				catch (System.Exception)
				{
					refpath = refname = null;
					return enFileFolderOperationSucceed.InvalidPathOrFileChars;
				}

				try
				{
					refpath = System.IO.Path.GetDirectoryName(pathinput);
					if (string.IsNullOrEmpty(refpath))
					{
						refpath = refname = null;
						return enFileFolderOperationSucceed.InvalidPathOrFileName;
					}
					// GetDirectoryName keeps the separator for a root such as "C:\", so it is
					// trimmed to store "C:" the same way RootPath does.
					refpath = refpath.TrimEnd(System.IO.Path.DirectorySeparatorChar);
					// Under the Unix root only the root itself is left: "/tmp" gives "/".
					if (refpath == string.Empty) refpath = root;
				}
				catch (System.Exception ex)
				{
					// Unlike the other failure branches this clears the fields rather than the ref
					// outputs, which keeps refpath as set above.
					this.fpath = this.fname = null;
					return EnumFileFolderExceptions(ex, pathinput);
				}

				
				// System.IO.Path.GetFullPath checks InvalidPathOrFileName 

				try { System.IO.Path.GetFullPath(pathinput); }
				catch (System.Exception ex)
				{
					return EnumFileFolderExceptions(ex, pathinput);
				}

				}

			return enFileFolderOperationSucceed.Succeeded;
		}

		#endregion


		#region Public Properties

		/// <summary>
		/// Output = InputPathString of field
		/// </summary>
		public string InputPathString
		{
			get
			{
				return this._path;
			}
		}

		public virtual enFileFolderOperationSucceed IsValidPathString
		{
			get
			{
				// The copies are needed only because IsValidPath takes ref arguments; it
				// overwrites them, so the fields themselves are not changed.
				string refpath = this.fpath;
				string refname = this.fname;

				return this.IsValidPath(ref refpath, ref refname, this.InputPathString);
			}
		}

		
		/// <summary>
		/// The path is either absolute or relative.
		/// </summary>
		public bool IsPathRooted
		{
			get
			{
				if (string.IsNullOrEmpty(fpath)) return false; 
				try
				{
					return System.IO.Path.IsPathRooted(fpath);
				}
				catch (System.Exception)
				{
					return false;
				}
			}
		}


		public string RootPath
		{
			get
			{
				if (string.IsNullOrEmpty(fpath)) return string.Empty;
				try
				{
					return System.IO.Path.GetPathRoot(fpath).TrimEnd(System.IO.Path.DirectorySeparatorChar);
				}
				catch (System.Exception)
				{
					return string.Empty;
				}
			}
		}

		public bool IsRoot
		{
			get
			{
				if (string.IsNullOrEmpty(this._path)) return false;
				// Unix knows no drives or shares, the one root is "/".
				if (_volumeseparator == '\0') return this._path == System.IO.Path.DirectorySeparatorChar.ToString();

				if (this._path.Length < 2) return false;
				if (this._path.Length == 2)
				{
					if (this._path[1] == System.IO.Path.VolumeSeparatorChar)
					{
						return cyrivo.helper.String.CharIsAtoZ(_path[0]);
					}
					return false;
				}

				if (this._path.Length == 3)
				{
					if (this._path[1] == System.IO.Path.VolumeSeparatorChar)
					{
						if (!cyrivo.helper.String.CharIsAtoZ(this._path[0])) return false;

						if (this._path[2] == System.IO.Path.DirectorySeparatorChar)
						{
							// PadLeft(2) on a 3-char string returns it unchanged, so _path keeps
							// the trailing separator.
							this._path = this._path.PadLeft(2);
							return true;
						}
					}
					else
					{
						return false;
					}
				}

				// A UNC share root such as "\\server\share\" has exactly three separators;
				// "\\server\share" with two does not count as a root.
				if (this._path[0] == this._path[1])
					if (this._path[1] == System.IO.Path.DirectorySeparatorChar)
						if (cyrivo.helper.String.CharCount(this._path, System.IO.Path.DirectorySeparatorChar) == 3) return true;

				return false;
			}
		}
		
		public enRootType RootType
		{
			get
			{
				if (this.IsPathRooted == false) return enRootType.Unknown;
				if (_volumeseparator == '\0') return enRootType.Unix;

				// RootType reads fpath, the directory part, so a bare name without a folder is
				// always Unknown even when the input was rooted.
				if (this.fpath.Length < 2) return enRootType.Unknown;
				if (this.fpath[1] == System.IO.Path.VolumeSeparatorChar)
					return enRootType.Drive;

				if (this.fpath[0] == this.fpath[1])
					if (this.fpath[1] == System.IO.Path.DirectorySeparatorChar)
						return enRootType.UNC;

				return enRootType.Unknown;
			}
		}

		public enDriveType DriveType
		{
			get
			{
				if (this.RootType != enRootType.Drive && this.RootType != enRootType.Unix)
					return enDriveType.Unknown;

				try
				{
					DriveInfo drive = new DriveInfo(this.DriveLetter);
					System.IO.DriveType dt = drive.DriveType;
					// Converts through the numeric value, so enDriveType must define the same
					// numbers as System.IO.DriveType; a missing value throws and ends as Unknown.
					return (enDriveType)System.Enum.Parse(typeof(enDriveType), ((int)dt).ToString());
				}
				catch (System.Exception)
				{
					return enDriveType.Unknown;
				}
			}

		}

		public string DriveLetter
		{
			get
			{
				if (this.RootType != enRootType.Drive && this.RootType != enRootType.Unix) return string.Empty;

				// Only the letter (on Unix the root "/") is passed on; DriveInfo accepts a single letter as the drive
				// name.
				return this.fpath.Substring(0, 1);
			}
		}

		public string DriveLabel
		{
			get
			{
				if (this.RootType != enRootType.Drive) return string.Empty;
				try
				{
					DriveInfo drive = new DriveInfo(this.DriveLetter);
					return drive.VolumeLabel;
				}
				catch (System.Exception)
				{
					return string.Empty;
				}
			}
		}

		public long AvailableFreeSpace
		{
			get
			{
				if (this.RootType != enRootType.Drive) return 0;
				try
				{
					DriveInfo drive = new DriveInfo(this.DriveLetter);
					return drive.AvailableFreeSpace;
				}
				catch (System.Exception)
				{
					return 0;
				}
			}
		}

		public string FullPath
		{
			get
			{
				string root = (fpath == null ? string.Empty : fpath);
				root += System.IO.Path.DirectorySeparatorChar;

				root += (fname == null ? string.Empty : fname);
				// For a relative item fpath is empty, so the added leading separator is removed;
				// for UNC the leading "\\" must survive. Example: fpath "C:\a", fname "b.txt"
				// gives "C:\a\b.txt".
				// A Unix path keeps its one leading separator, the root stays "/".
				if (RootType == enRootType.Unix)
				{
					return System.IO.Path.DirectorySeparatorChar + root.Trim(System.IO.Path.DirectorySeparatorChar);
				}
				if(RootType != enRootType.UNC)
				{
					root = root.TrimStart(System.IO.Path.DirectorySeparatorChar);
				}
				// Trimming the end covers a root item whose fname is empty, e.g. "C:" plus
				// separator becomes "C:".
				return root.TrimEnd(System.IO.Path.DirectorySeparatorChar);
			}
		}

		/// <summary>
		/// Output = fpath or an empty string.
		/// </summary>
		public string Path
		{
			get
			{
				return (!string.IsNullOrEmpty(this.fpath) ? this.fpath : string.Empty);
			}
		}

		/// <summary>
		/// Output = FullPath if exists or empty string in DOS 8.3
		/// </summary>
		public string FullPathDOS
		{
			get
			{
				if (!this.Exists) return string.Empty;
				// The trailing separator is added before the short-name lookup; the result is
				// empty when the item does not exist.
				return Kernel32.GetShortName(this.FullPath + System.IO.Path.DirectorySeparatorChar);
			}
		}

		/// <summary>
		/// Output = Path of ParentFolder if not error
		/// </summary>
		public string ParentPath
		{
			get
			{
				if (string.IsNullOrEmpty(this.fpath)) return string.Empty; // relative path

				try
				{
					// For a root the separator is put back so GetDirectoryName returns null for
					// "C:\" and the result is empty rather than "C:".
					string path = this.IsRoot ? this.fpath + System.IO.Path.DirectorySeparatorChar : this.fpath;
					path = System.IO.Path.GetDirectoryName(path);
					if (string.IsNullOrEmpty(path)) return string.Empty;
					path = path.TrimEnd(System.IO.Path.DirectorySeparatorChar);
					if (string.IsNullOrEmpty(path)) return string.Empty;
					return path;
				}
				catch (System.Exception)
				{
					return string.Empty;
				}
			}
		}


		/// <summary>
		/// Output = Name if extists or empty string
		/// </summary>
		public string Name
		{
			get
			{
				return (!string.IsNullOrEmpty(this.fname) ? this.fname : string.Empty);
			}
		}

		#endregion Public Properties


		/// <summary>
		/// The drive separator, '\0' on Unix where Path.VolumeSeparatorChar is '/' and there are no drives.
		/// </summary>
		internal static readonly char _volumeseparator = System.IO.Path.VolumeSeparatorChar == System.IO.Path.DirectorySeparatorChar ? '\0' : System.IO.Path.VolumeSeparatorChar;
		internal static readonly string _doublebackslash = new string(System.IO.Path.DirectorySeparatorChar, 2);
		internal static enFileFolderOperationSucceed EnumFileFolderExceptions(System.Exception ex, string path)
		{
			
			if (ex is System.ArgumentNullException)
				return enFileFolderOperationSucceed.InvalidPathOrFileStringNull;

			if (ex is System.ArgumentException)
			{
				// Paths starting with ":", empty, or starting with "\\" are classed as bad names
				// before the length test, so an over-long UNC path reports InvalidPathOrFileName,
				// not PathTooLong.
				if (path.StartsWith(":") || path.Equals("") || path.StartsWith(_doublebackslash))
					return enFileFolderOperationSucceed.InvalidPathOrFileName;

				// 247 is kept as the length above which an ArgumentException is reported as too
				// long.
				if (path.Length > 247)
					return enFileFolderOperationSucceed.PathTooLong;

				return enFileFolderOperationSucceed.InvalidPathOrFileChars;
			}
			

			if (ex is System.IO.PathTooLongException)
				return enFileFolderOperationSucceed.PathTooLong;

			// These two are IOException subclasses and must be tested before the IOException
			// check, which would otherwise catch them.
			if (ex is System.IO.FileNotFoundException)
				return enFileFolderOperationSucceed.FileOrDirNotFound;
			if (ex is System.IO.DirectoryNotFoundException)
				return enFileFolderOperationSucceed.FileOrDirNotFound;

			if (ex is System.IO.IOException)
				return enFileFolderOperationSucceed.IOException;

			// NotSupportedException is mapped to a colon error because Path methods raise it for a
			// colon placed after the volume part.
			if (ex is System.NotSupportedException)
				return enFileFolderOperationSucceed.InvalidPathOrFileNameColon;

			if (ex is System.UnauthorizedAccessException)
				return enFileFolderOperationSucceed.UnauthorizedAccess;

			if (ex is System.Security.SecurityException)
				return enFileFolderOperationSucceed.SecurityException;

			if(ex is COMException)
			{
				return enFileFolderOperationSucceed.COMException;
			}

			return enFileFolderOperationSucceed.Unknown;
		}


		#region Static Methods

	



		/// <summary>
		/// Liefert den Pfad zum temporären Verzeichnis zurück.
		/// </summary>
		/// <returns></returns>
		public static string PathStringTemp() { return System.IO.Path.GetTempPath(); }


		/// <summary>
		/// Liefert einen Dateinamen ohne Pfad zurück
		/// </summary>
		/// <returns></returns>
		public static string RandomFileOrFolderString() { return System.IO.Path.GetRandomFileName(); }
		/// <summary>
		/// Ungültige Zeichen in Bildungsregeln, nc => Nichtnamen, 
		/// </summary>
		public static char[] InvalidFileAndPathChars() 
		{ 
		// Besides the shell-reserved characters, NUL, backspace and tab are also stripped or
		// rejected in every name segment.
		return new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|', '\0', '\b', '\t' };
		}


		/// <summary>
		/// Liefert das Pfadtrennzeichen zurück
		/// </summary>
		/// <returns></returns>
		public static char DirectorySeparatorChar() { return System.IO.Path.DirectorySeparatorChar; }

		/// <summary>
		/// Liefert das Laufwerkstrennzeichen zurück
		/// </summary>
		/// <returns></returns>
		public static char VolumeSeparatorChar() { return System.IO.Path.VolumeSeparatorChar; }

		/// <summary>
		/// Schneidet bei Ordernamen und in der Mitte am Anfng und am Ende alle Leerzeichen und alle Punkte weg und 
		/// eleminiert überall zweifach vorhandene Backslashes d.h. Leerzeichen und Punkte insbesondere Leerzeichen am Ende von Ordnernamen
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string TrimFileFolderNames(string path)
		{	
			// Leading and trailing spaces and dots are dropped from the whole string before the
			// root is split off, so " C:\x " becomes "C:\x".
			path = path.Trim(' ', '.');

			// A single separator becomes empty; any other string under two chars is returned as it
			// is, without removing invalid characters.
			if(path.Length < 2)
			{
				if (path == System.IO.Path.DirectorySeparatorChar.ToString())
				{
					return string.Empty;
				}
				return path;
			}

			string root;
			string mid;

			switch(GetRootType(path))
			{
				case enRootType.Drive:
					int add_i = (path.Length>2?3:2);
					root = path.Substring(0, add_i);
					mid = path.Substring(add_i);
					break;
				case enRootType.UNC:
					root = path.Substring(0, 2);
					mid = path.Substring(2);
					break;
				case enRootType.Unix:
					root = path.Substring(0, 1);
					mid = path.Substring(1);
					break;
				default:
					root = string.Empty;
					mid = path;
					break;
			}

			string[] parts = mid.Split(System.IO.Path.DirectorySeparatorChar);
			bool foundblank = false;
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = parts[i].Trim(' ', '.');
				if(parts[i] == string.Empty)
				{
					foundblank = true;
				}
				else
				{
					parts[i] = cyrivo.helper.String.Replace(parts[i], InvalidFileAndPathChars(), string.Empty);
					// A segment made only of invalid characters is emptied here and treated like
					// an empty segment.
					if (parts[i] == string.Empty) foundblank = true;
				}
			}
										
			mid = string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), parts);
			mid = mid.Trim(System.IO.Path.DirectorySeparatorChar);
			if(foundblank)
			{
				// Empty segments leave doubled separators after the join; one Replace pass halves
				// each run, so three empty segments in a row still leave a doubled separator.
				mid = mid.Replace(new string(System.IO.Path.DirectorySeparatorChar, 2), System.IO.Path.DirectorySeparatorChar.ToString());
			}

			return root + mid;
		}


		/// <summary>
		/// Returns the first two potion of a string as enRootType 
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static enRootType GetRootType(string path)
		{
			// Two chars are needed to see either "X:" or "\\"; shorter input is Unknown and never
			// throws.
			if (_volumeseparator == '\0')
				return path.StartsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? enRootType.Unix : enRootType.Unknown;
			if (path.Length < 2) return enRootType.Unknown;

			if (path[1] == System.IO.Path.VolumeSeparatorChar)
			{
				if (cyrivo.helper.String.CharIsAtoZ(path[0])) return enRootType.Drive;
			}

			// Any string starting with "\\" counts as UNC here, without checking for a server or
			// share name.
			if (path.StartsWith(_doublebackslash)) return enRootType.UNC;

			return enRootType.Unknown;
		}

		public static string GetDescriptionForFileFolderOperationSucceed(enFileFolderOperationSucceed enumValue)
		{
			

			switch (enumValue)
			{
				case enFileFolderOperationSucceed.InvalidPathOrFileNameAltDirSepChar:
					return "Ungültiger Pfad- oder Dateinametrennzeichen";

				case enFileFolderOperationSucceed.InvalidPathOrFileStringEmpty:
					return "Leere Zeichenfolge ist nicht erlaubt";

				case enFileFolderOperationSucceed.InvalidPathOrFileStringNull:
					return "Leere Zeichenfolge ist nicht erlaubt";

				case enFileFolderOperationSucceed.PathTooLong:
					return "Der Pfad-String ist zu lange";

				case enFileFolderOperationSucceed.InvalidPathOrFileChars:
					return "Ungültiger Pfad- oder Dateinamezeichen";

				case enFileFolderOperationSucceed.InvalidPathOrFileNameColon:
					return "Ungültiges Roottrennzeichen";

				case enFileFolderOperationSucceed.InvalidPathOrFileName:
					return "Ungültiger Pfad- oder Dateiname";

				case enFileFolderOperationSucceed.Succeeded:
					return "Erfolgreich";

				case enFileFolderOperationSucceed.Unknown:
					return "Unbekannter Fehler";

				case enFileFolderOperationSucceed.IOException:
					return "Fehler beim Zugriff auf die Datei";

				case enFileFolderOperationSucceed.UnauthorizedAccess:
					return "Zugriff nicht autorisiert";

				case enFileFolderOperationSucceed.SecurityException:
					return "Zugriff verweigert";

				case enFileFolderOperationSucceed.FileOrDirNotFound:
					return "Pfad oder Datei nicht gefunden";

				case enFileFolderOperationSucceed.FileOrFolderAllreadyExists:
					return "Datei oder Ordner existiert bereits";

				case enFileFolderOperationSucceed.FileOrFolderAreTheSame:
					return "Pfad oder Datei sind identisch";

				case enFileFolderOperationSucceed.NoRootOperation:
					return "Kein Root";

				case enFileFolderOperationSucceed.AbortedOperation:
					return "Der Vorgang wurde abgebrochen";

				case enFileFolderOperationSucceed.NoRelativePath:
					return "Der Pfad ist kein relativer Pfad";

				case enFileFolderOperationSucceed.IsSubFolder:
					return "Der Pfad ist ein Unterordner";
                                     
				case enFileFolderOperationSucceed.ImpossibleOperation:
					return "Operation nicht möglich";

				case enFileFolderOperationSucceed.COMException:
					return "COMException";
 
				case enFileFolderOperationSucceed.OutOfMemory:
					return "Zu wenig Speicher";

				case enFileFolderOperationSucceed.SharingViolation:
					return "Fehler bei gemeinsam genutzen Resourcen";

				case enFileFolderOperationSucceed.InvalidFileAssociation:
					return "Ungültige Dateiendung";

				case enFileFolderOperationSucceed.BadFormat:
					return "Ungültiges Format";

				                                
			}

			// Each enum value must have a case here; a value without one throws instead of
			// returning a text.
			throw new System.NotImplementedException("Nicht implementiert: " + enumValue.ToString());

		}
		#endregion Static Methods


		#region Public Methodes

		public enFileFolderOperationSucceed Delete(bool allowundo, bool confirmation)
		{
			// Without undo and without confirmation, the derived class deletes directly and the
			// recycle bin is bypassed.
			if (!allowundo && !confirmation) return Delete(); // contrary delete is directly performed

			// A root drive or share is never deleted; a missing item counts as already deleted.
			if (IsRoot) return enFileFolderOperationSucceed.NoRootOperation;
			if (!Exists) return enFileFolderOperationSucceed.Succeeded;

			// move to recycle bin
			if (Shell32.FileOperation.MoveToRecycleBin(FullPath, allowundo, confirmation))
			{
				// A reported success while the item still exists is taken as the user cancelling
				// the confirmation.
				if (Exists) return enFileFolderOperationSucceed.AbortedOperation;
				return enFileFolderOperationSucceed.Succeeded;
			}

			return enFileFolderOperationSucceed.Unknown;
		}


		/// <summary>
		/// Opens the file using the default associated program.
		/// </summary>
		/// <returns>The result of the operation</returns>
		public enFileFolderOperationSucceed Open()
		{
			return Open(string.Empty);
		}

		/// <summary>
		/// Opens a document using its associated program with arguments.
		/// </summary>
		/// <param name="arguments"></param>
		/// <returns>The result of the operation</returns>
		public enFileFolderOperationSucceed Open(string arguments)
		{
			return fShellEx("open", arguments, ProcessWindowStyle.Normal);
		}

		/// <summary>
		///  Opens the file using the default associated program with arguments and a process window state.
		/// </summary>
		/// <param name="windowStyle"></param>
		/// <returns>The result of the operation</returns>
		public enFileFolderOperationSucceed Open(string arguments, ProcessWindowStyle windowStyle)
		{
			return fShellEx("open", arguments, windowStyle);

		}

		internal enFileFolderOperationSucceed fShellEx(string verb, string arguments)
		{
			return fShellEx(verb, arguments, ProcessWindowStyle.Normal);
		}

		internal enFileFolderOperationSucceed fShellEx(string verb, string arguments, ProcessWindowStyle windowStyle)
		{
			enFileFolderOperationSucceed successed;
			// A missing item returns Unknown without trying to start anything.
			if (!this.Exists) successed = enFileFolderOperationSucceed.Unknown;
			else
			{
				ProcessStartInfo pstartinfo = new ProcessStartInfo(this.FullPath, arguments);

				pstartinfo.RedirectStandardOutput = false;

				/*
				Gets or sets a value indicating whether the shell should be used when starting the process. 
				true if the shell should be used when starting the process; false if the process should be created directly from the executable file. 
				The default is true on .NET Framework apps and false on .NET Core apps.
				*/
				pstartinfo.UseShellExecute = true;

				pstartinfo.Verb = verb; 

				pstartinfo.WindowStyle = windowStyle;

				Process p = new Process();
				p.StartInfo = pstartinfo;

				try
				{
					p.Start();
					successed = enFileFolderOperationSucceed.Succeeded;
				}
				catch (Win32Exception ex)
				{
					// Maps the native Win32 error code to a result; codes not listed here are
					// reported as COMException.
					if (ex.NativeErrorCode == 2 || ex.NativeErrorCode == 3)
					{
						successed = enFileFolderOperationSucceed.FileOrDirNotFound;
					}
					else if (ex.NativeErrorCode == 5)
					{
						successed = enFileFolderOperationSucceed.UnauthorizedAccess;
					}
					else if (ex.NativeErrorCode == 8)
					{
						successed = enFileFolderOperationSucceed.OutOfMemory;
					}
					else if (ex.NativeErrorCode == 11)
					{
						successed = enFileFolderOperationSucceed.BadFormat;
					}
					else if (ex.NativeErrorCode == 26)
					{
						successed = enFileFolderOperationSucceed.SharingViolation;
					}
					else if (ex.NativeErrorCode == 27 || ex.NativeErrorCode == 31)
					{
						successed = enFileFolderOperationSucceed.InvalidFileAssociation;
					}
					else
					{
						successed = enFileFolderOperationSucceed.COMException;
					}               
				}
				catch (InvalidOperationException)
				{ 
					successed = enFileFolderOperationSucceed.ImpossibleOperation;
				}
				catch
				{
					successed = enFileFolderOperationSucceed.Unknown;
				}
			}
			return successed;
		}



		#endregion Public Methodes

		#region Public Inherits
		/// <summary>
		/// Returns a new object as a copy. e.g created by a Method 
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			// Cloner.Clone is expected to return a copy of the derived type, so derived classes
			// usually need no override.
			return Cloner.Clone(this);
		}

		/// <summary>
		/// Returns the FullPath of the Object
		/// </summary>
		public override string ToString()
		{
			return FullPath;
		}


		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed Delete();
		public abstract enFileFolderItemType FileFolderItemType { get; }

		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed Create();

		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed ReName(string newname);
		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed ReName(string newname, bool donotperform);

		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed Copy(string destfolderpath);
		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed Copy(FileFolderObject destfilefolder);

		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed Move(string destfolderpath);
		/// <summary>
		/// Execute immidiatly implementation
		/// </summary>
		public abstract enFileFolderOperationSucceed Move(FileFolderObject destfilefolder);
		

		


		/// <summary>
		/// True if the 2 objects are the same.
		/// </summary>
		public abstract bool CompareTo(FileFolderObject filefolderobject);

		/// <summary>
		/// Is the file or folder exists
		/// </summary>
		public abstract bool Exists { get; }

		/// <summary>
		/// Is the current Object are subitems of another FileFolder
		/// </summary>
		public abstract bool IsSubFolderOf(FileFolderObject filefolderobject);
		#endregion
	}


}
