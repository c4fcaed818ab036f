namespace cyrivo.fso
{
	/// <summary>
	/// Ergebnis einer Datei- oder Ordneroperation: 0 ist Erfolg, jeder Fehler ist negativ (die Aufrufer prüfen &lt; 0).
	/// </summary>
	public enum enFileFolderOperationSucceed
	{
		Succeeded = 0,
		/// <summary>
		/// Name, under which 012 reads success.
		/// </summary>
		foNothing = Succeeded,
		InvalidPathOrFileStringNull = -1,
		InvalidPathOrFileStringEmpty = -2,
		InvalidPathOrFileNameAltDirSepChar = -3,
		InvalidPathOrFileName = -4,
		InvalidPathOrFileChars = -5,
		InvalidPathOrFileNameColon = -6,
		PathTooLong = -7,
		IOException = -8,
		UnauthorizedAccess = -9,
		SecurityException = -10,
		FileOrDirNotFound = -11,
		FileOrFolderAllreadyExists = -12,
		FileOrFolderAreTheSame = -13,
		NoRootOperation = -14,
		AbortedOperation = -15,
		NoRelativePath = -16,
		IsSubFolder = -17,
		ImpossibleOperation = -18,
		COMException = -19,
		OutOfMemory = -20,
		SharingViolation = -21,
		InvalidFileAssociation = -22,
		BadFormat = -23,
		Unknown = -99
	}

	public enum enFileFolderItemType { Unknown, File, Folder, Link }

	/// <summary>
	/// Antwort auf einen Konflikt beim Kopieren: alle ersetzen, nie ersetzen, nur neuere ersetzen, dieses Element überspringen.
	/// </summary>
	public enum enFileFolderReplaceMode { All, Never, New, Skip }

	public enum enFileFolderCopyMoveResult { None, Skipped, Copy, Replaced }

	/// <summary>
	/// Drive "C:\", UNC "\\server\share"; Unix marks a path under "/" where Path.VolumeSeparatorChar is '/'.
	/// </summary>
	public enum enRootType { Unknown, Drive, UNC, Unix }

	/// <summary>
	/// Same numbers as System.IO.DriveType, FileFolderObject.DriveType converts through the number.
	/// </summary>
	public enum enDriveType { Unknown = 0, NoRootDirectory = 1, Removable = 2, Fixed = 3, Network = 4, CDRom = 5, Ram = 6 }

	/// <summary>
	/// Kind of program file as the shell tells it (SHGetFileInfo with SHGFI_EXETYPE).
	/// </summary>
	public enum ExecutableType { Unknown, DOS, Windows16, Windows32, Console32 }
}
