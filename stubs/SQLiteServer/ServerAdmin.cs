// Stands in for the external SQLiteServer server, which is not in the tree: the administration
// calls (clusters, databases, backup strategies, running backups, connections). Their state is
// kept in <root>/sqliteserver.state, an SQLite file; backups run on the strategies' intervals.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.SQLiteServer.Admin;
using System.Data.SQLiteServer.IO.DataBlocks;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace SQLiteServerStandIn {
    public partial class Server {
        private class RunningBackup {
            public string ClusterId, DatabaseId, DatabaseFile, BackupFile;
            public Stopwatch Watch = Stopwatch.StartNew();
            public int Progress;
            public volatile bool Canceled;
        }

        private SQLiteConnection _State;
        private Timer _BackupTimer;
        private int _BackupBusy;
        private readonly List<RunningBackup> _Running = new List<RunningBackup>();
        private readonly Dictionary<string, DateTime> _Suspended = new Dictionary<string, DateTime>();

        private void pOpenState() {
            _State = pOpen(Path.Combine(_Root, "sqliteserver.state"));
            pQuery("CREATE TABLE IF NOT EXISTS clusters(id TEXT PRIMARY KEY, path TEXT NOT NULL)");
            pQuery("CREATE TABLE IF NOT EXISTS databases(id TEXT PRIMARY KEY, cluster TEXT NOT NULL)");
            pQuery("CREATE TABLE IF NOT EXISTS strategies(path TEXT PRIMARY KEY, cluster TEXT NOT NULL, filter TEXT NOT NULL, intervals TEXT NOT NULL)");
        }

        private static SQLiteConnection pOpen(string file) {
            SQLiteConnection connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = file }.ConnectionString);
            connection.Open();
            return connection;
        }

        private List<object[]> pQuery(string sql, params object[] values) {
            List<object[]> rows = new List<object[]>();

            lock (_State) {
                using (SQLiteCommand command = new SQLiteCommand(sql, _State)) {
                    foreach (object value in values)
                        command.Parameters.Add(new SQLiteParameter(null, value));

                    using (SQLiteDataReader reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
            }

            return rows;
        }

        private string pScalar(string sql, params object[] values) {
            List<object[]> rows = pQuery(sql, values);
            return rows.Count > 0 ? Convert.ToString(rows[0][0]) : null;
        }

        private static Exception pError(string format, params object[] args) {
            return new InvalidOperationException(string.Format(format, args));
        }

        // Relative paths are taken from the server's root folder.
        private string pResolve(string path) {
            return Path.GetFullPath(Path.Combine(_Root, path));
        }

        private string pClusterPath(string clusterId) {
            return pScalar("SELECT path FROM clusters WHERE id = ?", clusterId) ?? throw pError("Cluster \"{0}\" does not exist.", clusterId);
        }

        private string pDatabaseFile(string databaseId) {
            string path = pScalar("SELECT c.path FROM databases d JOIN clusters c ON c.id = d.cluster WHERE d.id = ?", databaseId);
            return path == null ? null : Path.Combine(pResolve(path), databaseId + ".db");
        }

        private void pCheckNewDatabase(string databaseId) {
            pCheckId(databaseId, "database");
            if (pScalar("SELECT id FROM databases WHERE id = ?", databaseId) != null)
                throw pError("Database \"{0}\" already exists.", databaseId);
        }

        private List<string> pBackupFiles(string databaseId) {
            return pQuery("SELECT s.path FROM strategies s JOIN databases d ON d.cluster = s.cluster WHERE d.id = ?", databaseId)
                .Select(row => Path.Combine(pResolve((string)row[0]), databaseId)).Where(Directory.Exists)
                .SelectMany(folder => Directory.GetFiles(folder).OrderBy(f => f)).ToList();
        }

        /// <summary>
        /// Connections, running backups and backup files keep a database from being renamed or removed.
        /// </summary>
        private string pUnusedDatabaseFile(string databaseId) {
            string file = pDatabaseFile(databaseId) ?? throw pError("Database \"{0}\" does not exist.", databaseId);

            lock (_Sessions) {
                if (_Sessions.Any(s => s.DatabaseId == databaseId))
                    throw pError("Database \"{0}\" has open connections.", databaseId);
            }
            lock (_Running) {
                if (_Running.Any(b => b.DatabaseId == databaseId) || pBackupFiles(databaseId).Count > 0)
                    throw pError("Database \"{0}\" has backups.", databaseId);
            }

            return file;
        }

        // Filters hold wildcards (* and ?) separated by |; an empty filter takes every database file.
        private static bool pMatches(string filter, string databaseId) {
            return filter.Length == 0 || filter.Split('|').Any(f => Regex.IsMatch(databaseId + ".db",
                "^" + Regex.Escape(f.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase));
        }

        // A strategy row is (path, filter, intervals); intervals are stored as "length:limit;...".
        private static SQLiteServerBackupStrategy pStrategy(object[] row) {
            SQLiteServerBackupStrategy strategy = new SQLiteServerBackupStrategy { Path = (string)row[0], Filter = (string)row[1] };
            foreach (string[] parts in ((string)row[2]).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Split(':')))
                strategy.Intervals.Add(new SQLiteServerBackupStrategy.Interval { length = int.Parse(parts[0]), limit = int.Parse(parts[1]) });
            return strategy;
        }

        private static string pIntervals(SQLiteServerBackupStrategy strategy) {
            return string.Join(";", strategy.Intervals.Select(i => i.length + ":" + i.limit));
        }

        // A strategy is in use when a database of its cluster matches its filter.
        private bool pIsActive(string clusterId, string filter) {
            return pQuery("SELECT id FROM databases WHERE cluster = ?", clusterId).Any(row => pMatches(filter, (string)row[0]));
        }

        private string pChangeableStrategy(DataBlock args) {
            string backupPath = args.GetString("backupPath", string.Empty);
            List<object[]> rows = pQuery("SELECT cluster, filter FROM strategies WHERE path = ?", backupPath);

            if (rows.Count == 0)
                throw pError("Backup strategy \"{0}\" does not exist.", backupPath);
            if (args.GetInt32("forced", 0) == 0 && pIsActive((string)rows[0][0], (string)rows[0][1]))
                throw pError("Backup strategy \"{0}\" is used by databases.", backupPath);

            return backupPath;
        }

        private IEnumerable<RunningBackup> pRunning(string identifier) {
            return _Running.Where(b => identifier.Length == 0 || b.ClusterId == identifier || b.DatabaseId == identifier).ToList();
        }

        private void pAdminCall(string name, DataBlock args, ContainerDataBlock result) {
            string clusterId = args.GetString("clusterId", string.Empty);
            string databaseId = args.GetString("databaseId", string.Empty);
            string identifier = args.GetString("identifier", string.Empty);
            string path = args.GetString("clusterPath", string.Empty);

            switch (name) {
                case "createCluster":
                    pCheckId(clusterId, "cluster");
                    if (path.Length == 0)
                        throw new ArgumentException("The cluster path is empty.");
                    if (pScalar("SELECT id FROM clusters WHERE id = ?", clusterId) != null)
                        throw pError("Cluster \"{0}\" already exists.", clusterId);

                    Directory.CreateDirectory(pResolve(path));
                    pQuery("INSERT INTO clusters(id, path) VALUES(?, ?)", clusterId, path);
                    break;
                case "getClusterPath":
                    string clusterPath = pScalar("SELECT path FROM clusters WHERE id = ?", clusterId);
                    if (clusterPath != null)
                        result.ChildBlocks.Add(new StringDataBlock("clusterPath", args.GetInt32("resolvedPath", 0) != 0 ? pResolve(clusterPath) : clusterPath));
                    break;
                case "setClusterPath":
                    // The cluster's database files move to the new folder.
                    string oldFolder = pResolve(pClusterPath(clusterId));
                    if (pScalar("SELECT path FROM strategies WHERE cluster = ?", clusterId) != null)
                        throw pError("Cluster \"{0}\" has backup strategies.", clusterId);

                    Directory.CreateDirectory(pResolve(path));

                    foreach (object[] row in pQuery("SELECT id FROM databases WHERE cluster = ?", clusterId)) {
                        string file = Path.Combine(oldFolder, row[0] + ".db");
                        if (File.Exists(file))
                            File.Move(file, Path.Combine(pResolve(path), row[0] + ".db"));
                    }

                    pQuery("UPDATE clusters SET path = ? WHERE id = ?", path, clusterId);
                    break;
                case "createDatabase":
                    string folder = pResolve(pClusterPath(clusterId));
                    pCheckNewDatabase(databaseId);
                    pCheckNoPassword(args);
                    pOpen(Path.Combine(folder, databaseId + ".db")).Dispose();
                    pQuery("INSERT INTO databases(id, cluster) VALUES(?, ?)", databaseId, clusterId);
                    break;
                case "getDatabasePath":
                    string databaseFile = pDatabaseFile(databaseId);
                    if (databaseFile != null)
                        result.ChildBlocks.Add(new StringDataBlock("databasePath", databaseFile));
                    break;
                case "getDatabaseBackupPath":
                    result.ChildBlocks.AddRange(pBackupFiles(databaseId).Select(f => new StringDataBlock("backupPath", f)));
                    break;
                case "renameDatabase":
                    string oldId = args.GetString("oldDatabaseId", string.Empty), newId = args.GetString("newDatabaseId", string.Empty);
                    string oldFile = pUnusedDatabaseFile(oldId);
                    pCheckNewDatabase(newId);
                    File.Move(oldFile, Path.Combine(Path.GetDirectoryName(oldFile), newId + ".db"));
                    pQuery("UPDATE databases SET id = ? WHERE id = ?", newId, oldId);
                    break;
                case "removeDatabase":
                    File.Delete(pUnusedDatabaseFile(databaseId));
                    pQuery("DELETE FROM databases WHERE id = ?", databaseId);
                    break;
                case "createBackupStrategy":
                    SQLiteServerBackupStrategy strategy = SQLiteServerBackupStrategy.ReadFrom(args.GetBlock("strategy"));
                    pClusterPath(clusterId);
                    if (strategy.Path.Length == 0)
                        throw new ArgumentException("The backup path is empty.");
                    if (pScalar("SELECT path FROM strategies WHERE path = ?", strategy.Path) != null)
                        throw pError("Backup strategy \"{0}\" already exists.", strategy.Path);

                    pQuery("INSERT INTO strategies(path, filter, intervals, cluster) VALUES(?, ?, ?, ?)", strategy.Path, strategy.Filter, pIntervals(strategy), clusterId);
                    break;
                case "getBackupStrategy":
                    foreach (object[] row in pQuery("SELECT path, filter, intervals FROM strategies WHERE cluster = ? ORDER BY path", clusterId)) {
                        if (args.GetInt32("activeOnly", 0) != 0 && !pIsActive(clusterId, (string)row[1]))
                            continue;

                        ContainerDataBlock block = new ContainerDataBlock("strategy");
                        pStrategy(row).WriteTo(block);
                        result.ChildBlocks.Add(block);
                    }
                    break;
                case "updateBackupStrategy":
                    string backupPath = pChangeableStrategy(args);
                    SQLiteServerBackupStrategy update = SQLiteServerBackupStrategy.ReadFrom(args.GetBlock("strategy"));
                    pQuery("UPDATE strategies SET path = ?, filter = ?, intervals = ? WHERE path = ?", update.Path, update.Filter, pIntervals(update), backupPath);
                    break;
                case "removeBackupStrategy":
                    pQuery("DELETE FROM strategies WHERE path = ?", pChangeableStrategy(args));
                    break;
                case "getRunningBackupInfo":
                    lock (_Running) {
                        foreach (RunningBackup backup in pRunning(identifier))
                            result.ChildBlocks.Add(pBlock("backup", "databaseFile", backup.DatabaseFile, "backupFile", backup.BackupFile,
                                "elapsedTime", backup.Watch.ElapsedMilliseconds, "progress", backup.Progress, "isSessionBackup", 0));
                    }
                    break;
                case "cancelRunningBackup":
                    // The identifier's backups are cancelled; a suspension time keeps new ones from starting.
                    lock (_Running) {
                        List<RunningBackup> canceled = pRunning(identifier).ToList();
                        canceled.ForEach(b => b.Canceled = true);
                        result.ChildBlocks.Add(new Int32DataBlock("canceledBackups", canceled.Count));
                    }
                    lock (_Suspended)
                        _Suspended[identifier] = DateTime.UtcNow.AddMilliseconds(args.GetInt32("suspensionTime", 0));
                    break;
                case "getConnectionInfo":
                    lock (_Sessions) {
                        foreach (Session other in _Sessions.Where(s => identifier.Length == 0 || s.DatabaseId == identifier))
                            result.ChildBlocks.Add(pBlock("connection", "clientIp", other.EndPoint.Address.ToString(), "clientPort", other.EndPoint.Port, "databaseId", other.DatabaseId));
                    }
                    break;
                default:
                    throw new NotSupportedException(string.Format("Unknown API call \"{0}\".", name));
            }
        }

        private void pCancelOrCheckBackups(bool cancel) {
            lock (_Running) {
                if (_Running.Count > 0 && !cancel)
                    throw pError("Failed to stop the server. Backups are running.");
                _Running.ForEach(b => b.Canceled = true);
            }
        }

        private void pStartBackups() {
            _BackupTimer = new Timer(state => pRunDueBackups(), null, 200, 1000);
        }

        private void pStopBackups() {
            _BackupTimer.Dispose();
            pCancelOrCheckBackups(true);
        }

        private bool pIsSuspended(params string[] identifiers) {
            DateTime until;
            lock (_Suspended)
                return identifiers.Concat(new[] { string.Empty }).Any(id => _Suspended.TryGetValue(id, out until) && until > DateTime.UtcNow);
        }

        /// <summary>
        /// A database is backed up when, for every interval of a strategy, its last backup is older
        /// than length / limit hours: as often as the limits allow. A limit of 0 means no backups.
        /// </summary>
        private void pRunDueBackups() {
            if (Interlocked.Exchange(ref _BackupBusy, 1) == 1)
                return;

            try {
                foreach (object[] row in pQuery("SELECT s.path, s.filter, s.intervals, d.id, d.cluster FROM strategies s JOIN databases d ON d.cluster = s.cluster")) {
                    string databaseId = (string)row[3], file = pDatabaseFile(databaseId);
                    string folder = Path.Combine(pResolve((string)row[0]), databaseId);
                    DateTime[] times = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.GetLastWriteTimeUtc).ToArray() : new DateTime[0];
                    List<SQLiteServerBackupStrategy.Interval> intervals = pStrategy(row).Intervals;

                    if (!_Stopping && pMatches((string)row[1], databaseId) && !pIsSuspended(databaseId, (string)row[4]) && File.Exists(file) && intervals.Count > 0
                        && intervals.All(i => i.limit > 0 && !times.Any(t => t > DateTime.UtcNow.AddHours(-(double)i.length / i.limit))))
                        pBackup(new RunningBackup { ClusterId = (string)row[4], DatabaseId = databaseId, DatabaseFile = file, BackupFile = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".db") });
                }
            } catch {
                // The next round tries again.
            } finally {
                _BackupBusy = 0;
            }
        }

        private void pBackup(RunningBackup backup) {
            bool done = false;
            Directory.CreateDirectory(Path.GetDirectoryName(backup.BackupFile));

            lock (_Running)
                _Running.Add(backup);

            try {
                using (SQLiteConnection source = pOpen(backup.DatabaseFile))
                using (SQLiteConnection target = pOpen(backup.BackupFile)) {
                    source.BackupDatabase(target, "main", "main", 16, (s, sn, d, dn, pages, remaining, total, retry) => {
                        backup.Progress = total > 0 ? 100 * (total - remaining) / total : 100;
                        return !backup.Canceled;
                    }, 100);
                }

                done = !backup.Canceled;
            } finally {
                lock (_Running)
                    _Running.Remove(backup);
                if (!done && File.Exists(backup.BackupFile))
                    File.Delete(backup.BackupFile);
            }
        }
    }
}
