// Stands in for the external SQLiteServer server, which is not in the tree: the program that
// SQLiteServerAdmin.StartServer launches and System.Data.SQLiteServer talks to.
using System;
using System.IO;

namespace SQLiteServerStandIn {
    /// <summary>
    /// sqliteserver [--port 33901] [--udp-port 33900] [--root folder]
    /// </summary>
    internal static class Program {
        private static int Main(string[] args) {
            int port = 33901;
            int udpPort = 33900;
            string root = Environment.CurrentDirectory;

            for (int i = 0; i + 1 < args.Length; i += 2) {
                switch (args[i]) {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--udp-port": udpPort = int.Parse(args[i + 1]); break;
                    case "--root": root = Path.GetFullPath(args[i + 1]); break;
                    default: Console.Error.WriteLine("Unknown option " + args[i]); return 2;
                }
            }

            using (Server server = new Server(root)) {
                server.Start(port, udpPort);
                Console.WriteLine("SQLiteServer stand-in on 127.0.0.1:{0} (UDP {1}), root {2}", port, udpPort, root);
                server.WaitForStop();
            }

            return 0;
        }
    }
}
