/*
 * Defines the backup intervals, each a length and how many backups tagged with it to keep, and
 * decides which are due. A length of zero marks a forced backup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace drametro.db.backupwriter
{
    struct BackupInterval
    {
        public TimeSpan Length { get; set;}
        public int Limit { get; set; }
    }

    class BackupIntervalCollection
    {
        public List<BackupInterval> Intervals { get; private set; } = new List<BackupInterval>();

        public BackupIntervalCollection()
        {
            // The zero-length interval never elapses by time and is chosen only when a backup is
            // forced.
            Intervals.Add(new BackupInterval() { Length = TimeSpan.Zero, Limit = 10 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromMinutes(15), Limit = 4});
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromMinutes(30), Limit = 4 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromHours(1), Limit = 4 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromHours(2), Limit = 4 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromHours(4), Limit = 6 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromDays(1), Limit = 7 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromDays(7), Limit = 4 });
            Intervals.Add(new BackupInterval() { Length = TimeSpan.FromDays(30), Limit = 12 });
        }

        public BackupIntervalCollection(string configFilePath)
        {
            // Each non-blank line that is not a "#" comment reads "minutes:limit", e.g. "60:4"
            // keeps four hourly backups; a line without a colon or with non-numeric values throws.
            Intervals = File.ReadAllLines(configFilePath).Where(line => line.Trim().Length > 0 && !line.Trim().StartsWith("#")).Select(line => line.Split(new[] { ':' })).Select(values => new BackupInterval { Length = TimeSpan.FromMinutes(long.Parse(values[0])), Limit = int.Parse(values[1]) }).ToList();
        }

        /// <summary>
        /// An interval is due when its length is no longer than the time since the newest backup
        /// carrying it; with no such backup it is always due.
        /// </summary>
        public List<BackupInterval> GetElapsedIntervals(BackupFileCollection backupFiles, DateTime dateTime, bool forceBackup) => Intervals.FindAll(interval => (interval.Length.Ticks == 0) && forceBackup || (interval.Length.Ticks > 0) && (interval.Length <= (dateTime - backupFiles.LastBackupOfInterval(interval))));
    }
}
