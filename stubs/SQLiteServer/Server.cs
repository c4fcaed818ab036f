// Stands in for the external SQLiteServer server, which is not in the tree: frames, handshake,
// database sessions and executeCommand, with SQL run by System.Data.SQLite.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SQLiteServer.DataTypes;
using System.Data.SQLiteServer.IO.DataBlocks;
using System.Data.SQLiteServer.IO.Streams;
using System.Data.SQLiteServer.IO.Tcp;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using SQLiteValue = System.Data.SQLiteServer.DataTypes.SQLiteValue;

namespace SQLiteServerStandIn {
    /// <summary>
    /// One client connection; DatabaseId stays empty for administration connections.
    /// </summary>
    internal class Session {
        public TcpClient Client;
        public IPEndPoint EndPoint;
        public bool Licensed;
        public string DatabaseId = string.Empty;
        public SQLiteConnection Database;

        public void CloseDatabase() {
            if (Database != null)
                Database.Dispose();
            Database = null;
            DatabaseId = string.Empty;
        }
    }

    public partial class Server : IDisposable {
        // executeCommand's execution types, numbered as the client's ExecutionType.
        private const int EXECUTE_ONLY = 0, SCHEMA_ONLY = 1, FIRST_VALUE = 2, FIRST_ROW = 3, FIRST_RESULT_SET = 4;
        private static readonly CommandBehavior[] BEHAVIORS = {
            CommandBehavior.Default, CommandBehavior.SchemaOnly, CommandBehavior.SingleRow,
            CommandBehavior.SingleRow, CommandBehavior.SingleResult, CommandBehavior.Default
        };
        private static readonly Regex ID_PATTERN = new Regex("^[a-zA-Z0-9_-]{1,50}$");

        private readonly string _Root;
        private readonly List<Session> _Sessions = new List<Session>();
        private readonly ManualResetEvent _Stopped = new ManualResetEvent(false);
        private TcpListener _Listener;
        private UdpClient _Udp;
        private int _Port;
        private volatile bool _Stopping;

        public Server(string root) {
            _Root = root;
            Directory.CreateDirectory(root);
            pOpenState();
        }

        /// <summary>
        /// Listens for clients on loopback, and for network scans on the loopback broadcast address.
        /// </summary>
        public void Start(int port, int udpPort) {
            _Port = port;
            _Listener = new TcpListener(IPAddress.Loopback, port);
            _Listener.Start();
            _Udp = new UdpClient(new IPEndPoint(pLoopbackBroadcast(), udpPort));
            new Thread(pAccept) { IsBackground = true }.Start();
            new Thread(pAnswerScans) { IsBackground = true }.Start();
            pStartBackups();
        }

        public void WaitForStop() {
            _Stopped.WaitOne();
        }

        public void Stop() {
            if (_Stopping)
                return;

            _Stopping = true;
            _Listener.Stop();
            _Udp.Close();
            pStopBackups();

            lock (_Sessions)
                _Sessions.ForEach(s => s.Client.Close());
            lock (_State)
                _State.Dispose();

            _Stopped.Set();
        }

        public void Dispose() {
            Stop();
        }

        /// <summary>
        /// Builds a container from child blocks and name/value pairs (string, int, long or byte[]).
        /// </summary>
        private static ContainerDataBlock pBlock(string identifier, params object[] items) {
            ContainerDataBlock block = new ContainerDataBlock(identifier);

            for (int i = 0; i < items.Length; i++) {
                if (items[i] is DataBlock) {
                    block.ChildBlocks.Add((DataBlock)items[i]);
                    continue;
                }

                string name = (string)items[i];
                object value = items[++i];
                block.ChildBlocks.Add(value is int ? new Int32DataBlock(name, (int)value) : value is long ? new Int64DataBlock(name, (long)value)
                    : value is byte[] ? new BinaryDataBlock(name, (byte[])value) : (DataBlock)new StringDataBlock(name, (string)value));
            }

            return block;
        }

        private static IPAddress pLoopbackBroadcast() {
            UnicastIPAddressInformation info = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .First(a => a.Address.AddressFamily == AddressFamily.InterNetwork && IPAddress.IsLoopback(a.Address));
            byte[] bytes = info.Address.GetAddressBytes(), mask = info.IPv4Mask.GetAddressBytes();

            for (int i = 0; i < bytes.Length; i++)
                bytes[i] |= (byte)~mask[i];

            return new IPAddress(bytes);
        }

        private void pAnswerScans() {
            byte[] response = pBlock("serverBroadcastResponse", "name", Environment.UserName + "@" + Environment.MachineName,
                "iface", "lo", "address", IPAddress.Loopback.ToString(), "port", _Port).Encode();

            while (!_Stopping) {
                try {
                    IPEndPoint sender = null;
                    if (DataBlock.Decode(_Udp.Receive(ref sender)).GetBlock("serverBroadcastRequest") != null)
                        _Udp.Send(response, response.Length, sender);
                } catch {
                    // A broken datagram is dropped; a closed socket ends the loop.
                }
            }
        }

        private void pAccept() {
            while (!_Stopping) {
                try {
                    TcpClient client = _Listener.AcceptTcpClient();
                    new Thread(() => pServe(client)) { IsBackground = true }.Start();
                } catch {
                }
            }
        }

        private void pServe(TcpClient client) {
            Session session = new Session { Client = client, EndPoint = (IPEndPoint)client.Client.RemoteEndPoint };

            lock (_Sessions)
                _Sessions.Add(session);

            try {
                Stream stream = client.GetStream();

                // Handshake: u16 version and the 32-byte licence key; only the default key is accepted.
                TcpMessage hello = TcpMessage.ReadFrom(stream);
                session.Licensed = hello.Data.Length == 34 && hello.Data.Skip(2).SequenceEqual(new byte[32]);

                using (MemoryStream data = new MemoryStream()) {
                    using (ExtBinaryWriter writer = new ExtBinaryWriter(data, ByteOrder.BigEndian)) {
                        Version version = typeof(Server).Assembly.GetName().Version;
                        writer.Write(version.Major);
                        writer.Write(version.Minor);
                        writer.Write(version.Build);
                        writer.Write((byte)0); // no TLS
                    }

                    new TcpMessage(data.ToArray(), hello.Id).WriteTo(stream);
                }

                while (!_Stopping) {
                    TcpMessage request = TcpMessage.ReadFrom(stream);
                    bool stop = false;
                    new TcpMessage(pAnswer(session, request.Data, ref stop).Encode(), request.Id).WriteTo(stream);

                    if (stop)
                        Stop();
                }
            } catch {
                // The client went away.
            } finally {
                lock (_Sessions)
                    _Sessions.Remove(session);
                session.CloseDatabase();
                client.Close();
            }
        }

        private ContainerDataBlock pAnswer(Session session, byte[] requestData, ref bool stop) {
            Stopwatch watch = Stopwatch.StartNew();
            ContainerDataBlock result = new ContainerDataBlock("result");
            string error = null;

            try {
                DataBlock api = DataBlock.Decode(requestData).GetBlock("request/api");

                if (!session.Licensed)
                    throw new InvalidOperationException("The licence key was refused. Only the default key is accepted.");

                stop = pCall(session, api.GetString("name", string.Empty), api.GetBlock("arguments"), result);
            } catch (Exception ex) {
                error = ex.Message;
            }

            return pBlock("response",
                pBlock("status", "success", error == null ? 1 : 0, "time", (int)watch.ElapsedMilliseconds, "message", error ?? string.Empty),
                pBlock("api", result));
        }

        /// <summary>
        /// Runs one API call; returns true when the server is to stop after answering.
        /// </summary>
        private bool pCall(Session session, string name, DataBlock args, ContainerDataBlock result) {
            switch (name) {
                case "connect": pConnect(session, args); break;
                case "disconnect": session.CloseDatabase(); break;
                case "heartbeat": break;
                case "executeCommand": pExecuteCommand(session, args, result); break;
                case "stopServer": pCheckStop(session, args); return true;
                default: pAdminCall(name, args, result); break;
            }

            return false;
        }

        private static void pCheckId(string id, string what) {
            if (!ID_PATTERN.IsMatch(id))
                throw new ArgumentException(string.Format("Invalid {0} identifier \"{1}\" (1-50 characters, a-z, A-Z, 0-9, -, _).", what, id));
        }

        private static void pCheckNoPassword(DataBlock args) {
            if (args.GetString("password", string.Empty).Length > 0 || args.GetString("hexPassword", string.Empty).Length > 0)
                throw new NotSupportedException("Encrypted databases are not supported by this server.");
        }

        private void pConnect(Session session, DataBlock args) {
            string databaseId = args.GetString("databaseId", string.Empty);
            pCheckId(databaseId, "database");
            pCheckNoPassword(args);

            // Databases created through the administration calls live in their cluster; any
            // other identifier opens <root>/<id>.db.
            SQLiteConnection database = pOpen(pDatabaseFile(databaseId) ?? Path.Combine(_Root, databaseId + ".db"));
            session.CloseDatabase();
            session.Database = database;
            session.DatabaseId = databaseId;
        }

        /// <summary>
        /// Answers one "command" block per result set with its schema and rows; the last one also
        /// carries the rows changed and the last insert id.
        /// </summary>
        private static void pExecuteCommand(Session session, DataBlock args, ContainerDataBlock result) {
            int type = args.GetInt32("type", EXECUTE_ONLY);

            if (session.Database == null)
                throw new InvalidOperationException("Failed to execute command. No database is connected.");
            if (type < 0 || type >= BEHAVIORS.Length)
                throw new ArgumentException(string.Format("Unknown execution type {0}.", type));

            using (SQLiteCommand command = new SQLiteCommand(args.GetString("command", string.Empty), session.Database)) {
                // Parameters with an empty name bind to the "?" places in order; the others by name.
                foreach (DataBlock param in args.GetBlockList("params/param")) {
                    string name = param.GetString("name", string.Empty);
                    using (ExtBinaryReader reader = new ExtBinaryReader(new MemoryStream(param.GetBinaryData("data", new byte[0])), ByteOrder.BigEndian))
                        command.Parameters.Add(new SQLiteParameter(name.Length == 0 ? null : name, SQLiteValue.Decode(reader).Value));
                }

                using (SQLiteDataReader reader = command.ExecuteReader(BEHAVIORS[type])) {
                    ContainerDataBlock last = null;

                    do {
                        if (type == EXECUTE_ONLY)
                            while (reader.Read()) { }
                        else
                            result.ChildBlocks.Add(last = pResultSet(reader, type));
                    } while (type != FIRST_VALUE && type != FIRST_ROW && type != FIRST_RESULT_SET && reader.NextResult());

                    if (last == null)
                        result.ChildBlocks.Add(last = new ContainerDataBlock("command"));

                    last.ChildBlocks.Add(pBlock("meta", "rows", reader.RecordsAffected, "insertid", session.Database.LastInsertRowId));
                }
            }
        }

        private static ContainerDataBlock pResultSet(SQLiteDataReader reader, int type) {
            int fieldCount = (type == FIRST_VALUE) ? Math.Min(1, reader.FieldCount) : reader.FieldCount;
            ContainerDataBlock schema = new ContainerDataBlock("schema");

            for (int i = 0; i < fieldCount; i++)
                schema.ChildBlocks.Add(pBlock("column", "name", reader.GetName(i), "typename", reader.GetDataTypeName(i), "type", (int)pAffinity(reader.GetDataTypeName(i))));

            if (type == SCHEMA_ONLY)
                return pBlock("command", schema);

            using (MemoryStream rows = new MemoryStream()) {
                while (reader.Read()) {
                    for (int i = 0; i < fieldCount; i++) {
                        byte[] value = pValue(reader, i).Encode();
                        rows.Write(value, 0, value.Length);
                    }

                    if (type == FIRST_VALUE || type == FIRST_ROW)
                        break;
                }

                return pBlock("command", schema, "data", rows.ToArray());
            }
        }

        /// <summary>
        /// The value as stored, whatever the column's declared type.
        /// </summary>
        private static SQLiteValue pValue(SQLiteDataReader reader, int i) {
            switch (reader.GetFieldAffinity(i)) {
                case TypeAffinity.Int64: return new SQLiteValue(SQLiteType.Integer, reader.GetInt64(i));
                case TypeAffinity.Double: return new SQLiteValue(SQLiteType.Float, reader.GetDouble(i));
                case TypeAffinity.Text: return new SQLiteValue(SQLiteType.String, reader.GetString(i));
                case TypeAffinity.Blob:
                    byte[] bytes = new byte[reader.GetBytes(i, 0, null, 0, 0)];
                    reader.GetBytes(i, 0, bytes, 0, bytes.Length);
                    return new SQLiteValue(SQLiteType.Blob, bytes);
                default: return new SQLiteValue(SQLiteType.Null, null);
            }
        }

        /// <summary>
        /// SQLite's rules for the affinity of a declared column type; no declared type gives None.
        /// </summary>
        private static SQLiteTypeAffinity pAffinity(string typeName) {
            string name = (typeName ?? string.Empty).ToUpperInvariant();

            if (name.Length == 0) return SQLiteTypeAffinity.None;
            if (name.Contains("INT")) return SQLiteTypeAffinity.Integer;
            if (name.Contains("CHAR") || name.Contains("CLOB") || name.Contains("TEXT")) return SQLiteTypeAffinity.Text;
            if (name.Contains("BLOB")) return SQLiteTypeAffinity.Blob;
            if (name.Contains("REAL") || name.Contains("FLOA") || name.Contains("DOUB")) return SQLiteTypeAffinity.Real;
            return SQLiteTypeAffinity.Numeric;
        }

        private void pCheckStop(Session session, DataBlock args) {
            lock (_Sessions) {
                if (args.GetInt32("closeOpenConnections", 0) == 0 && _Sessions.Any(s => s != session && s.DatabaseId.Length > 0))
                    throw new InvalidOperationException("Failed to stop the server. There are open database connections.");
            }

            pCancelOrCheckBackups(args.GetInt32("cancelRunningBackups", 0) != 0);
        }
    }
}
