// Stand-in for the Windows kernel call GetShortPathName (kernel32.dll); no 8.3 names here.
using System.IO;

namespace WindowsShell
{
	public static class Kernel32
	{
		/// <summary>
		/// The 8.3 form of an existing path. A file system without short names keeps the long name, as
		/// GetShortPathName does on Windows when 8.3 names are off; empty when the item does not exist.
		/// </summary>
		public static string GetShortName(string path)
		{
			string full = path.TrimEnd(Path.DirectorySeparatorChar);
			if (!File.Exists(full) && !Directory.Exists(full)) return string.Empty;
			return Path.GetFullPath(path);
		}
	}
}
