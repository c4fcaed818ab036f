// Sample data for the scheduler, standing in for a practice's MS Access database and for the calendar sync (not in
// the tree) that fills the local cache: writes both from the SQL scripts beside this file.
using System;
using System.Data.SQLite;
using System.IO;

namespace SamplePractice
{
    public static class SampleData
    {
        /// <summary>
        /// samplepractice &lt;practice database file&gt; &lt;cache folder&gt;: the cache folder is the scheduler's
        /// calendar folder (default ~/.local/share/drametro).
        /// samplepractice --before-calendar &lt;practice database file&gt;: the practice before its calendar.
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--before-calendar")
            {
                CreateBeforeCalendar(args[1]);
                Console.WriteLine(args[1]);
                return 0;
            }
            if (args.Length != 2)
            {
                Console.Error.WriteLine("samplepractice <practice database file> <cache folder>");
                Console.Error.WriteLine("samplepractice --before-calendar <practice database file>");
                return 2;
            }
            Console.WriteLine(Create(args[0], args[1]));
            return 0;
        }

        /// <summary>
        /// Writes the practice database anew as it was before its online calendar was set up (no
        /// calendar, no DRAMETRO users, no migrated guids): the setup wizard's starting point.
        /// </summary>
        public static void CreateBeforeCalendar(string practiceFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(practiceFile)));
            pRunScript(practiceFile, "practice.sql", null, "before-calendar.sql");
        }

        /// <summary>
        /// Writes the practice database anew and the cache of its calendar into the cache folder
        /// (&lt;calendar guid N&gt;.lc); returns the cache file.
        /// </summary>
        public static string Create(string practiceFile, string cacheFolder)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(practiceFile)));
            Guid calendar = (Guid)pRunScript(practiceFile, "practice.sql", "SELECT db_guid FROM online_calendar");
            Directory.CreateDirectory(cacheFolder);
            string cacheFile = Path.Combine(cacheFolder, calendar.ToString("N") + ".lc");
            pRunScript(cacheFile, "cache-seed.sql", null);
            return cacheFile;
        }

        static object pRunScript(string file, string script, string query, string nextScript = null)
        {
            File.Delete(file);
            string sql = "";
            foreach (string name in new[] { script, nextScript })
            {
                if (name == null) continue;
                using (StreamReader reader = new StreamReader(typeof(SampleData).Assembly.GetManifestResourceStream(name)))
                    sql += reader.ReadToEnd() + "\n";
            }
            using (SQLiteConnection connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = file, BinaryGUID = false }.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(sql, connection)) command.ExecuteNonQuery();
                if (query == null) return null;
                using (SQLiteCommand command = new SQLiteCommand(query, connection)) return command.ExecuteScalar();
            }
        }
    }
}
