/*
 * Builds an in-memory list of the backups in one folder from their file names, answers which
 * backup is newest overall or per interval, registers a new backup path and prunes old files. Each
 * name must begin with a yyyy-MM-dd-HH-mm-ss timestamp and carry one or more bracketed minute
 * counts, such as "-[0][15]" for intervals of 0 and 15 minutes. The constructor's scan is the only
 * source of existing entries; Add then appends new ones, and DeleteObsoleteFiles works over both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace drametro.db.backupwriter
{
    class BackupFileCollection
    {
        public string FolderPath { get; private set; }
        public List<BackupFile> BackupFiles { get; private set; } = new List<BackupFile>();
        public IOrderedEnumerable<BackupFile> SortedBackupFiles => BackupFiles.OrderBy(backupFile => backupFile.CreationTime);

        public BackupFileCollection(string folderPath)
        {
            FolderPath = folderPath;

            string[] files = Directory.GetFiles(folderPath);
            foreach (string file in files)
            {
                // Non-matching files are ignored, and a file whose timestamp or bracket numbers
                // fail to parse is skipped silently by the empty catch.
                Match dateMatch = (new Regex(@"^(\d{4}-\d{2}-\d{2}-\d{2}-\d{2}-\d{2})")).Match(Path.GetFileName(file));
                MatchCollection intervalMatches = (new Regex(@"\[(\d+)\]")).Matches(Path.GetFileName(file));
                if (dateMatch.Success && intervalMatches.Count > 0)
                {
                    try
                    {
                        BackupFiles.Add(new BackupFile
                        {
                            FilePath = file,
                            FileSize = new FileInfo(file).Length,
                            CreationTime = DateTime.ParseExact(dateMatch.Groups[1].Value, "yyyy-MM-dd-HH-mm-ss", CultureInfo.InvariantCulture),
                            IntervalLengths = intervalMatches.Cast<Match>().Select(match => TimeSpan.FromMinutes(long.Parse(match.Groups[1].Value))).ToList()
                        });
                    }
                    catch
                    {
                    }
                }
            }
        }

        public BackupFile LastBackup => SortedBackupFiles.LastOrDefault();

        public DateTime LastBackupOfInterval(BackupInterval interval)
        {
            // When no backup carries this interval, MinValue makes the time since the last one
            // huge, so the interval always counts as elapsed.
            return SortedBackupFiles.LastOrDefault(backupFile => backupFile.IntervalLengths.Contains(interval.Length))?.CreationTime ?? DateTime.MinValue;
        }

        public BackupFile Add(DateTime creationDateTime, List<BackupInterval> elapsedIntervals)
        {
            // The entry only records the intended path, for example "…-[0][60]" for intervals 0
            // and 60; no file is written here and FileSize stays unset.
            BackupFiles.Add(new BackupFile()
            {
                FilePath = Path.Combine(FolderPath, $"{creationDateTime.ToString("yyyy-MM-dd-HH-mm-ss")}-{string.Join(string.Empty, elapsedIntervals.Select(interval => string.Format("[{0}]",(long)interval.Length.TotalMinutes)))}"),
                CreationTime = creationDateTime,
                IntervalLengths = elapsedIntervals.Select(interval => interval.Length).ToList()
            });
            return BackupFiles.Last();
        }

        /// <summary>
        /// Walks the backups from newest to oldest, counting how many carry each interval length. A
        /// file is deleted once every configured interval it carries has more than Limit
        /// newer-or-equal files, e.g. with limit 4 the fifth-newest "[15]" file goes if its other
        /// tags are also over their limits. Tags with no configured interval are left out of the
        /// test, and a file with no configured tags passes All and is deleted. Deleted files stay
        /// in BackupFiles.
        /// </summary>
        public void DeleteObsoleteFiles(BackupIntervalCollection backupIntervals)
        {
            DefaultDictionary<TimeSpan, int> existingFileCounts = new DefaultDictionary<TimeSpan, int>();
            foreach (BackupFile backupFile in SortedBackupFiles.Reverse())
            {
                backupFile.IntervalLengths.ForEach(intervalLength => existingFileCounts[intervalLength]++);
                if (backupIntervals.Intervals.Where(interval => backupFile.IntervalLengths.Contains(interval.Length)).All(interval => existingFileCounts[interval.Length] > interval.Limit))
                    File.Delete(backupFile.FilePath);
            }
        }
    }
}
