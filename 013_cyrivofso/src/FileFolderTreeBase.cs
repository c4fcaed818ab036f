using System;
using System.Collections.Generic;
using System.IO;

namespace cyrivo.fso
{
	/// <summary>
	/// Eintrag eines Ordnerbaums oder einer Dateisuche; bei Ordnern hält SubFolder deren Inhalt.
	/// </summary>
	public class FileFolderInfo : FileFolderInfoBase
	{
		internal FileFolderTreeBase.FileFolderTree _SubFolder;

		internal FileFolderInfo() { }

		public FileFolderTreeBase.FileFolderTree SubFolder => _SubFolder;
	}

	public abstract class FileFolderTreeBase
	{
		public class FileFolderInfo : cyrivo.fso.FileFolderInfo
		{
			internal FileFolderInfo() { }
		}

		/// <summary>
		/// Die Einträge eines Ordners: zuerst die Unterordner, dann die Dateien, je nach Namen sortiert.
		/// </summary>
		public class FileFolderTree : List<FileFolderInfo> { }
	}

	/// <summary>
	/// Liest einen Ordnerbaum von der Platte. Mit FileSearchPattern werden nur passende Dateien aufgenommen
	/// und Ordner ohne passende Dateien weggelassen; BrowseFolderOnly nimmt nur die Ordner auf.
	/// </summary>
	public class WinFileFolderTree : FileFolderTreeBase
	{
		public string FolderPath;
		public bool BrowseRecursiv = true;
		public bool BrowseFolderOnly = false;
		public string[] FileSearchPattern = null;

		private FileFolderTree _FileFolderHierachy = new FileFolderTree();
		private int _Index;

		public FileFolderTree FileFolderHierachy => _FileFolderHierachy;

		public FileFolderTree BrowseFileFolderTree()
		{
			string[] patterns = FileSearchPattern;
			FileSearchList.SearchPatternCleanUp(ref patterns);
			bool hasfiles;
			_FileFolderHierachy = pBrowse(new DirectoryInfo(FolderPath), patterns, out hasfiles);
			_Index = 0;
			pNumber(_FileFolderHierachy);
			return _FileFolderHierachy;
		}

		private FileFolderTree pBrowse(DirectoryInfo folder, string[] patterns, out bool hasfiles)
		{
			FileFolderTree tree = new FileFolderTree();
			hasfiles = false;
			if (!folder.Exists) return tree;

			DirectoryInfo[] subfolders = folder.GetDirectories();
			Array.Sort(subfolders, (a, b) => string.CompareOrdinal(a.Name, b.Name));
			foreach (DirectoryInfo di in subfolders)
			{
				FileFolderInfo ffi = pNewInfo(di, enFileFolderItemType.Folder, 0);
				bool subhasfiles = false;
				if (BrowseRecursiv)
				{
					try { ffi._SubFolder = pBrowse(di, patterns, out subhasfiles); }
					catch (Exception ex) { ffi._FileFolderOperationSucceed = FileFolderObject.EnumFileFolderExceptions(ex, di.FullName); }
					// with a pattern a folder without matching files below is left out
					if (FileSearchPattern != null && !subhasfiles) continue;
				}
				hasfiles |= subhasfiles;
				tree.Add(ffi);
			}

			SortedDictionary<string, FileInfo> files = new SortedDictionary<string, FileInfo>(StringComparer.Ordinal);
			foreach (string pattern in patterns)
				foreach (FileInfo fi in folder.GetFiles(pattern))
					files[fi.Name] = fi;
			hasfiles |= files.Count > 0;
			if (!BrowseFolderOnly)
				foreach (FileInfo fi in files.Values)
					tree.Add(pNewInfo(fi, enFileFolderItemType.File, fi.Length));
			return tree;
		}

		private void pNumber(FileFolderTree tree)
		{
			foreach (FileFolderInfo ffi in tree)
			{
				ffi._Index = ++_Index;
				if (ffi.SubFolder != null) pNumber(ffi.SubFolder);
			}
		}

		private FileFolderInfo pNewInfo(FileSystemInfo fsi, enFileFolderItemType type, long size)
		{
			FileFolderInfo ffi = new FileFolderInfo();
			ffi._Type = type;
			ffi._Name = fsi.Name;
			ffi._Path = System.IO.Path.GetDirectoryName(fsi.FullName);
			ffi._Size = size;
			ffi._LastWriteTime = fsi.LastWriteTime;
			return ffi;
		}
	}
}
