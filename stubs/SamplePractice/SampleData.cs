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
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("samplepractice <practice database file> <cache folder>");
                return 2;
            }
            Console.WriteLine(Create(args[0], args[1]));
            return 0;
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

        static object pRunScript(string file, string script, string query)
        {
            File.Delete(file);
            string sql;
            using (StreamReader reader = new StreamReader(typeof(SampleData).Assembly.GetManifestResourceStream(script)))
                sql = reader.ReadToEnd();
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
