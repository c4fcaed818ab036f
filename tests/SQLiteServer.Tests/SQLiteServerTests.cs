using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLiteServer;
using System.Data.SQLiteServer.Admin;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using SQLiteServerStandIn;
using Xunit;

// The licence key is process-wide, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SQLiteServer.Tests {
    /// <summary>
    /// Each test starts the server stand-in in-process on free loopback ports with its own root folder.
    /// </summary>
    public class SQLiteServerTests : IDisposable {
        /// <summary>
        /// A GUID keeps every test's root folder separate.
        /// </summary>
        readonly string _Root = Path.Combine(Path.GetTempPath(), "sqls-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both ports come from FreePort; the UDP port is chosen through a TCP listener as well.
        /// </summary>
        readonly int _Port = FreePort(), _UdpPort = FreePort();
        readonly Server _Server;

        public SQLiteServerTests() {
            _Server = new Server(_Root);
            _Server.Start(_Port, _UdpPort);
        }

        public void Dispose() {
            _Server.Dispose();
            // Errors while deleting the root are swallowed, so leftover files do not fail an
            // otherwise passing test.
            try { Directory.Delete(_Root, true); } catch { }
        }

        static int FreePort() {
            // Port 0 lets the operating system pick a free port, which is read back and released
            // before the server binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        string Cs(string db, string extra = "") => $"Server={IPAddress.Loopback};Port={_Port};Data Source={db};{extra}";
        /// <summary>
        /// An empty name makes the parameter positional, binding to the next '?' in order.
        /// </summary>
        static SQLiteServerParameter P(string name, object value) => new SQLiteServerParameter(name, value);

        SQLiteServerConnection Open(string db = "db1", string extra = "") {
            var connection = new SQLiteServerConnection(Cs(db, extra));
            connection.Open();
            return connection;
        }

        SQLiteServerAdmin Admin() {
            var admin = new SQLiteServerAdmin();
            admin.Connect(IPAddress.Loopback.ToString(), _Port);
            return admin;
        }

        static bool Eventually(Func<bool> condition) {
            // Polls up to 100 times at 100 ms intervals, about ten seconds.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            // Checks once more so the result reflects the latest state, including after the last
            // sleep.
            return condition();
        }

        [Fact]
        public void OpenSetsPragmasAndCloseEndsTheSession() {
            using (var admin = Admin())
            using (var c = Open("db1", "Journal Mode=WAL;Foreign Keys=1;Cache Size=-4000")) {
                Assert.Equal("1.0.0", c.ServerVersion);
                Assert.Equal($"db1@{IPAddress.Loopback}:{_Port}", c.Database);
                Assert.Equal("wal", c.ExecuteScalar("PRAGMA journal_mode"));
                Assert.Equal(1L, c.ExecuteScalar("PRAGMA foreign_keys"));
                Assert.Equal(-4000L, c.ExecuteScalar("PRAGMA cache_size"));
                // busy_timeout is not in the connection string, yet it reads 4500.
                Assert.Equal(4500L, c.ExecuteScalar("PRAGMA busy_timeout"));
                c.Heartbeat();
                Assert.Equal(1, admin.GetConnectionCount("db1"));

                c.Close();
                Assert.Equal(ConnectionState.Closed, c.State);
                // Closing the client ends the session on the server at once, so the count drops to
                // 0.
                Assert.Equal(0, admin.GetConnectionCount("db1"));
            }

            // A pragma value outside the allowed pattern fails the open and leaves it closed.
            var bad = new SQLiteServerConnection(Cs("db1", "Journal Mode='WAL; DROP TABLE x'"));
            Assert.Throws<ArgumentException>(() => bad.Open());
            Assert.Equal(ConnectionState.Closed, bad.State);
        }

        [Fact]
        public void NonQueryBindsPositionalAndNamedParametersAndKeepsLastInsertRowId() {
            using (var c = Open()) {
                c.ExecuteNonQuery("CREATE TABLE t(id INTEGER PRIMARY KEY, name TEXT, score REAL)");
                // Four placeholder styles in one call: the two unnamed parameters fill the '?'
                // marks in order, and the named ones match by their prefix. The rows affected add
                // up across both statements: 2 plus 1 is 3.
                Assert.Equal(3, c.ExecuteNonQuery("INSERT INTO t(name, score) VALUES(?, ?), (@n, :s); INSERT INTO t(name) VALUES($m)",
                    P("", "Ann"), P("", 1.5), P("@n", "Bob"), P(":s", 2.5), P("$m", "Cy")));
                // The last insert, Cy, got row id 3.
                Assert.Equal(3L, c.LastInsertRowId);

                // Collections expand into positional parameters, key-value pairs give their values.
                Assert.Equal(2, c.ExecuteNonQuery("UPDATE t SET score = score + ? WHERE id IN (?, ?)", new Dictionary<string, int> { { "add", 1 } }, new[] { 1, 2 }));
                // A statement that changes no rows reports -1.
                Assert.Equal(-1, c.ExecuteNonQuery("SELECT * FROM t"));
                c.ExecuteNonQuery("CREATE TABLE b(x BLOB)");
                c.ExecuteNonQuery("INSERT INTO b VALUES(?)", new byte[] { 1, 2, 3 });   // a byte array is one blob
                Assert.Equal(new byte[] { 1, 2, 3 }, c.ExecuteScalar("SELECT x FROM b"));

                var command = (SQLiteServerCommand)c.CreateCommand("DELETE FROM t WHERE id = @id");
                command.Parameters.Add(P("@id", 1));
                Assert.Equal(1, command.ExecuteNonQuery());
                // Deleting id 1 leaves Bob at 3.5 from the earlier update.
                Assert.Equal(3.5, c.ExecuteScalar("SELECT score FROM t WHERE name = ?", "Bob"));
            }
        }

        [Fact]
        public void ReaderGivesTypedValuesSchemaAndSeveralResultSets() {
            using (var c = Open()) {
                c.ExecuteNonQuery("CREATE TABLE v(i INTEGER, t TEXT, r REAL, b BLOB, n NUMERIC, d DATETIME)");
                c.ExecuteNonQuery("INSERT INTO v VALUES(?, ?, ?, ?, ?, ?)",
                    P("", 42), P("", "text"), P("", 2.5), P("", new byte[] { 1, 2, 3 }), P("", 12.75m), P("", new DateTime(2024, 1, 2, 3, 4, 5)));

                using (var r = c.ExecuteReader("SELECT i, t, r, b, n, d, i * 2 AS x FROM v; SELECT 'second'")) {
                    Assert.True(r.Read());
                    Assert.Equal(42, r.GetInt32(0));
                    // GetBoolean reads the non-zero integer 42 as true.
                    Assert.True(r.GetBoolean(0));
                    Assert.Equal("text", r.GetString(1));
                    Assert.Equal(2.5, r.GetDouble(2));
                    Assert.Equal(new byte[] { 1, 2, 3 }, r.GetValue(3));
                    Assert.Equal(12.75m, r.GetDecimal(4));
                    Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), r.GetDateTime(5));
                    Assert.Equal(84L, r["x"]);
                    // Field types follow the declared column types: NUMERIC and DATETIME both
                    // report decimal, and the expression column without a declared type reports
                    // object.
                    Assert.Equal(new[] { typeof(long), typeof(string), typeof(double), typeof(byte[]), typeof(decimal), typeof(decimal), typeof(object) },
                        Enumerable.Range(0, 7).Select(r.GetFieldType));
                    Assert.Equal(new[] { "i", "t", "r", "b", "n", "d", "x" }, r.GetSchemaTable().Rows.Cast<DataRow>().Select(row => (string)row["ColumnName"]));
                    Assert.False(r.Read());

                    // The second statement of the command gives the second result set.
                    Assert.True(r.NextResult());
                    Assert.True(r.Read());
                    Assert.Equal("second", r.GetString(0));
                    Assert.False(r.NextResult());
                }
            }
        }

        [Fact]
        public void ReaderFollowsCommandBehaviours() {
            using (var c = Open()) {
                c.ExecuteNonQuery("CREATE TABLE t(a INTEGER); INSERT INTO t VALUES(1), (2), (3)");

                // SchemaOnly gives column names but no rows.
                using (var r = c.ExecuteReader("SELECT a FROM t", CommandBehavior.SchemaOnly)) {
                    Assert.Equal("a", r.GetName(0));
                    Assert.False(r.Read());
                }

                // SingleRow stops after the first row and drops the second statement's result.
                using (var r = c.ExecuteReader("SELECT a FROM t ORDER BY a; SELECT 9", CommandBehavior.SingleRow)) {
                    Assert.True(r.Read());
                    Assert.Equal(1L, r[0]);
                    Assert.False(r.Read());
                    Assert.False(r.NextResult());
                }

                // SingleResult returns every row of the first set but no further sets.
                using (var r = c.ExecuteReader("SELECT a FROM t; SELECT 9", CommandBehavior.SingleResult)) {
                    int rows = 0;
                    while (r.Read()) rows++;
                    Assert.Equal(3, rows);
                    Assert.False(r.NextResult());
                }

                // KeyInfo is not supported and throws.
                Assert.Throws<NotImplementedException>(() => c.ExecuteReader("SELECT a FROM t", CommandBehavior.KeyInfo));
                // With CloseConnection, closing the reader closes the connection too.
                c.ExecuteReader("SELECT a FROM t", CommandBehavior.CloseConnection).Close();
                Assert.Equal(ConnectionState.Closed, c.State);
            }
        }

        [Fact]
        public void ScalarGivesFirstValueDbNullOrNull() {
            using (var c = Open()) {
                // The union holds ids 1 and 2, so :id = 2 selects 'b'.
                Assert.Equal("b", c.ExecuteScalar("SELECT name FROM (SELECT 1 AS id, 'a' AS name UNION SELECT 2, 'b') WHERE id = :id", P(":id", 2)));
                Assert.Equal(DBNull.Value, c.ExecuteScalar("SELECT NULL"));
                // A NULL value gives DBNull, while no row at all gives null.
                Assert.Null(c.ExecuteScalar("SELECT 1 WHERE 0"));
            }
        }

        [Fact]
        public void TransactionsCommitAndRollBack() {
            using (var c = Open()) {
                c.ExecuteNonQuery("CREATE TABLE t(a INTEGER)");

                using (var tx = c.BeginTransaction()) { c.ExecuteNonQuery("INSERT INTO t VALUES(1)"); tx.Rollback(); }
                using (var tx = c.BeginTransaction(IsolationLevel.ReadCommitted)) { c.ExecuteNonQuery("INSERT INTO t VALUES(2)"); tx.Commit(); }
                // Disposing a transaction without Commit rolls it back, so value 4 is discarded as
                // well.
                using (c.BeginTransaction()) { c.ExecuteNonQuery("INSERT INTO t VALUES(4)"); }

                // Only the committed 2 remains.
                Assert.Equal(2L, c.ExecuteScalar("SELECT sum(a) FROM t"));
                Assert.Null(c.Transaction);
                // Snapshot isolation is refused with ArgumentException.
                Assert.Throws<ArgumentException>(() => c.BeginTransaction(IsolationLevel.Snapshot));

                c.BeginTransaction();
                c.Close();                                  // closing ends the open transaction
                c.Open();
                // After reopening, a new transaction can begin, so none was left open.
                Assert.NotNull(c.BeginTransaction());
            }
        }

        [Fact]
        public void AdminCreatesMovesRenamesAndRemovesClustersAndDatabases() {
            using (var a = Admin()) {
                a.CreateCluster("c1", "clusters");
                // The cluster path is stored relative; passing true resolves it under the server
                // root.
                Assert.Equal("clusters", a.GetClusterPath("c1"));
                Assert.Equal(Path.Combine(_Root, "clusters"), a.GetClusterPath("c1", true));
                a.CreateDatabase("c1", "db1");
                // A database lives in its cluster folder as <name>.db.
                Assert.Equal(Path.Combine(_Root, "clusters", "db1.db"), a.GetDatabasePath("db1"));

                using (var c = Open("db1")) {
                    c.ExecuteNonQuery("CREATE TABLE t(a)");
                    // Removing is refused while a connection is open on the database.
                    Assert.Contains("open connections", Assert.Throws<IOException>(() => a.RemoveDatabase("db1")).Message);
                }

                a.SetClusterPath("c1", "moved");
                a.RenameDatabase("db1", "db2");
                // After moving the cluster and renaming the database, the old name resolves to an
                // empty path.
                Assert.Equal("", a.GetDatabasePath("db1"));
                Assert.Equal(Path.Combine(_Root, "moved", "db2.db"), a.GetDatabasePath("db2"));

                using (var c = Open("db2"))
                    Assert.Equal(1L, c.ExecuteScalar("SELECT count(*) FROM sqlite_master WHERE name = 't'"));

                a.RemoveDatabase("db2");
                Assert.False(File.Exists(Path.Combine(_Root, "moved", "db2.db")));
                // Creating a database in an unknown cluster fails.
                Assert.Contains("does not exist", Assert.Throws<IOException>(() => a.CreateDatabase("nope", "db3")).Message);
            }
        }

        [Fact]
        public void BackupStrategiesBackUpMatchingDatabasesAndGuardChanges() {
            using (var a = Admin()) {
                a.CreateCluster("c1", "c1");
                a.CreateDatabase("c1", "db1");
                // The filter is a file pattern: "db*.db" matches db1.db, while "x*" in the second
                // strategy matches nothing.
                var used = new SQLiteServerBackupStrategy { Path = Path.Combine(_Root, "bk"), Filter = "db*.db" };
                used.Intervals.Add(new SQLiteServerBackupStrategy.Interval { length = 24, limit = 2 });
                var unused = new SQLiteServerBackupStrategy { Path = Path.Combine(_Root, "bk2"), Filter = "x*" };
                a.CreateBackupStrategy("c1", used);
                a.CreateBackupStrategy("c1", unused);

                Assert.Equal(2, a.GetBackupStrategies("c1").Count);
                // Two strategies exist, but only one is counted: the one whose filter matches a
                // database.
                Assert.Equal(1, a.GetBackupStrategyCount("c1"));
                Assert.Equal(2, a.GetBackupStrategies("c1")[0].Intervals.Single().limit);

                // Backups run in the background, so the test polls until db1 has one backup path.
                Assert.True(Eventually(() => a.GetDatabaseBackupPaths("db1").Count == 1));
                Assert.Equal(0, a.GetRunningBackupCount("db1"));
                // A database that has backups cannot be removed.
                Assert.Contains("has backups", Assert.Throws<IOException>(() => a.RemoveDatabase("db1")).Message);

                used.Filter = "none";
                // Strategies are found by their path. A change that would drop databases from a
                // strategy is refused without the third argument.
                Assert.Contains("used by databases", Assert.Throws<IOException>(() => a.UpdateBackupStrategy(used.Path, used)).Message);
                // Passing true forces the update, after which no strategy matches a database.
                a.UpdateBackupStrategy(used.Path, used, true);
                Assert.Equal(0, a.GetBackupStrategyCount("c1"));
                a.RemoveBackupStrategy(used.Path);
                a.RemoveBackupStrategy(unused.Path);
                Assert.Empty(a.GetBackupStrategies("c1"));
            }
        }

        [Fact]
        public void ConnectionInfoAndStopServer() {
            using (var a = Admin())
            using (var c = Open("db1")) {
                Assert.Equal(IPAddress.Loopback, a.GetConnectionInfo("db1").Single().clientIp);
                Assert.Equal(1, a.GetConnectionCount());
                // With false as the second argument the count is 2, with the admin and one
                // database connection open.
                Assert.Equal(2, a.GetConnectionCount("", false));

                // StopIfUnused refuses while a database connection is open; a plain StopServer
                // then stops anyway and drops the admin connection.
                Assert.Contains("open database connections", Assert.Throws<IOException>(() => a.StopServer(SQLiteServerStopFlags.StopIfUnused)).Message);
                a.StopServer();
                Assert.False(a.IsConnected);
                // The server closes its connections while stopping: heartbeats fail once it has. Mono reads the peer's
                // address afresh when the failure is described and throws there once the peer has reset the socket.
                var failure = Record.Exception(() => { for (int i = 0; i < 50; i++) { c.Heartbeat(); System.Threading.Thread.Sleep(100); } });
                // Either exception type counts, and the message shows what came back when the
                // assertion fails.
                Assert.True(failure is IOException || failure is System.Net.Sockets.SocketException, failure?.ToString() ?? "no failure");
            }
        }

        [Fact]
        public void FindServersAnswersOnLoopback() {
            // FindServers broadcasts on the given UDP port; the answer lists this server's TCP
            // port on loopback.
            Assert.Contains(SQLiteServerAdmin.FindServers(1000, _UdpPort), s => s.port == _Port && s.address == IPAddress.Loopback.ToString());
        }

        [Fact]
        public void ChangeDatabaseReopensOnTheNewDatabase() {
            using (var c = Open("db1")) {
                c.ExecuteNonQuery("CREATE TABLE only_in_db1(a)");
                // ChangeDatabase reopens on db2, so the table made in db1 is not there.
                c.ChangeDatabase("db2");
                Assert.StartsWith("db2@", c.Database);
                Assert.Equal(0L, c.ExecuteScalar("SELECT count(*) FROM sqlite_master WHERE name = 'only_in_db1'"));
            }
        }

        [Fact]
        public void ParameterValuesMapToStorageClasses() {
            var guid = Guid.NewGuid();

            using (var c = Open())
            using (var r = c.ExecuteReader("SELECT typeof(?), typeof(?), typeof(?), typeof(?), typeof(?), typeof(?), typeof(?), ?",
                P("", true), P("", 1.5f), P("", 2.5m), P("", DateTime.Now), P("", null), new SQLiteServerParameter("", "7", DbType.Int32), new SQLiteServerParameter("", 7, DbType.String), P("", guid))) {
                Assert.True(r.Read());
                // bool becomes integer and float real; decimal and DateTime are stored as text; an
                // explicit DbType converts the value, so "7" as Int32 is integer and 7 as String
                // is text.
                Assert.Equal(new object[] { "integer", "real", "text", "text", "null", "integer", "text" }, Enumerable.Range(0, 7).Select(r.GetValue));
                // The GUID comes back intact through GetGuid.
                Assert.Equal(guid, r.GetGuid(7));
            }
        }

        [Fact]
        public void GettersRefuseValuesOfOtherStorageClasses() {
            using (var c = Open())
            using (var r = c.ExecuteReader("SELECT 'abc', x'414243', 5, NULL")) {
                Assert.True(r.Read());
                // Getters check the storage class. Text fails as an integer, and a blob is
                // accepted by GetString.
                Assert.Throws<InvalidCastException>(() => r.GetInt32(0));
                Assert.Equal("ABC", r.GetString(1));
                // An integer fails as bytes, and NULL fails as a string while IsDBNull reports it.
                Assert.Throws<InvalidCastException>(() => r.GetBytes(2, 0, null, 0, 0));
                Assert.True(r.IsDBNull(3));
                Assert.Throws<InvalidCastException>(() => r.GetString(3));
            }
        }

        [Fact]
        public void ServerErrorsComeBackAsExceptionsWithTheServerMessage() {
            using (var c = Open()) {
                // A server-side SQL error comes back as an IOException carrying the server's
                // message, and the connection stays usable.
                Assert.Contains("no such table: missing", Assert.Throws<IOException>(() => c.ExecuteNonQuery("SELECT * FROM missing")).Message);
                Assert.Equal(1L, c.ExecuteScalar("SELECT 1"));
            }

            var bad = new SQLiteServerConnection(Cs("bad id"));
            // A data source with a space is refused at Open, which leaves the connection closed.
            Assert.Contains("Invalid database identifier", Assert.Throws<IOException>(() => bad.Open()).Message);
            Assert.Equal(ConnectionState.Closed, bad.State);
        }

        [Fact]
        public void NonDefaultLicenceKeyIsRefused() {
            // The key is process-wide, so the refusal applies to every later connection until it
            // is reset.
            SQLiteServerLicense.InstallKey(new byte[] { 1, 2, 3 });

            try {
                var c = new SQLiteServerConnection(Cs("db1"));
                Assert.Contains("licence key was refused", Assert.Throws<IOException>(() => c.Open()).Message);
                Assert.Equal(ConnectionState.Closed, c.State);
            }
            finally {
                // Reflection sets the private static key back, so later tests and the final Open
                // can connect.
                typeof(SQLiteServerLicense).GetField("_key", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new byte[32]);
            }

            using (var c = Open())
                Assert.Equal(ConnectionState.Open, c.State);
        }
    }
}
