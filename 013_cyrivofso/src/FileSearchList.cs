using System;
using System.Collections.Generic;

namespace cyrivo.fso
{
	/// <summary>
	/// Dateisuche über einen Ordner (und seine Unterordner) mit Suchmustern wie { "*.dll", "*.exe" }.
	/// </summary>
	public static class FileSearchList
	{
		/// <summary>
		/// Trims the patterns and drops blank and doubled ones; no pattern at all means "*.*".
		/// </summary>
		public static void SearchPatternCleanUp(ref string[] filesearchpattern)
		{
			List<string> patterns = new List<string>();
			if (filesearchpattern != null)
				foreach (string pattern in filesearchpattern)
					if (!string.IsNullOrEmpty(pattern) && pattern.Trim().Length > 0 && !patterns.Contains(pattern.Trim()))
						patterns.Add(pattern.Trim());
			if (patterns.Count == 0) patterns.Add("*.*");
			filesearchpattern = patterns.ToArray();
		}

		/// <summary>
		/// All files matching one of the patterns, in the folder and, with recursive, below it.
		/// </summary>
		public static IEnumerable<FileFolderInfo> FindFiles(string path, string[] filesearchpattern, bool recursive)
		{
			WinFileFolderTree fft = new WinFileFolderTree();
			fft.FolderPath = path;
			fft.BrowseRecursiv = recursive;
			fft.FileSearchPattern = filesearchpattern;
			List<FileFolderInfo> files = new List<FileFolderInfo>();
			pCollectFiles(fft.BrowseFileFolderTree(), files);
			return files;
		}

		private static void pCollectFiles(FileFolderTreeBase.FileFolderTree tree, List<FileFolderInfo> files)
		{
			foreach (FileFolderInfo ffi in tree)
			{
				if (ffi.Type == enFileFolderItemType.File) files.Add(ffi);
				else if (ffi.SubFolder != null) pCollectFiles(ffi.SubFolder, files);
			}
		}
	}
}
