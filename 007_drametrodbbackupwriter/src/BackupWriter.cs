/*
 * Command-line entry point that copies one source file into a backup folder when at least one
 * interval is due, then prunes the folder. Returns 0 after a successful copy, 1 when nothing was
 * written or the copy failed, 2 on any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace drametro.db.backupwriter
{
    class BackupWriter
    {
        public static int Main(string[] args)
        {
            try
            {
                bool force = args.Contains("--force");
                // The first two non-option arguments are the source file and destination folder;
                // fewer than two throws and yields exit code 2.
                List<string> paths = args.Where(arg => !arg.StartsWith("--")).ToList();

                string sourceFile = paths[0];
                string destinationPath = paths[1];
                DateTime dateTime = DateTime.Now;

                if (!Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);

                BackupFileCollection backupFiles = new BackupFileCollection(destinationPath);
                BackupIntervalCollection backupIntervals = new BackupIntervalCollection();

                string filePathInDestinationFolder = Path.Combine(destinationPath, "DalraVio.config");
                string filePathInWriterFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DalraVio.config");
                // A config in the destination folder takes precedence over one beside the
                // executable; with neither, the built-in defaults stay.
                if (File.Exists(filePathInDestinationFolder))
                {
                    backupIntervals = new BackupIntervalCollection(filePathInDestinationFolder);
                }
                else if (File.Exists(filePathInWriterFolder))
                {
                    backupIntervals = new BackupIntervalCollection(filePathInWriterFolder);
                }

                FileInfo sourceInfo = new FileInfo(sourceFile);
                // Unless forced, an unchanged size and a source last written before the newest
                // backup count as no change, so nothing is copied.
                if (!force && backupFiles.LastBackup != null && sourceInfo.Length == backupFiles.LastBackup.FileSize && sourceInfo.LastWriteTime < backupFiles.LastBackup.CreationTime)
                    return 1;

                List<BackupInterval> elapsedIntervals = backupIntervals.GetElapsedIntervals(backupFiles, dateTime, force);
                if (elapsedIntervals.Count == 0)
                    return 1;
                else
                {
                    BackupFile newBackupFile = backupFiles.Add(dateTime, elapsedIntervals);
                    bool result = newBackupFile.CopyDataFrom(sourceFile);
                    // Dropping the failed entry keeps it out of the counts used by pruning, which
                    // still runs.
                    if (!result)
                        backupFiles.BackupFiles.Remove(newBackupFile);
                    backupFiles.DeleteObsoleteFiles(backupIntervals);

                    return result ? 0 : 1;
                }
            }
            catch
            {
                return 2;
            }
        }
    }
}
