using System;
using System.IO;

namespace drametro.scheduler
{
	/// <summary>
	/// Settings of the online calendar's SQLite database that SQLiteSessionMinister opens: the file
	/// DBName in DBFolder (a rooted DBName is taken as it is) and its password.
	/// </summary>
	public static class SQLiteConnection
	{
		public static string DBName { get; set; }

		public static string DBPassword { get; set; }

		public static string DBFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "drametro");

		internal static string DBPath => Path.Combine(DBFolder, DBName);
	}
}
