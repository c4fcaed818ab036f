/*
 * Each test runs the backup writer's entry point on a five-byte source file and checks its exit
 * code and the file names it leaves in the backup folder. Every test gets its own temporary
 * folder, created in the constructor and deleted with its contents in Dispose. The tests cover
 * interval copies, forced copies, pruning set by a config file, and a ConsoleToFile redirect.
 */
using System;
using System.IO;
using System.Linq;
using drametro.db.backupwriter;
using drametro.scheduler.sync;
using Xunit;

namespace BackupWriter.Tests
{
    public class BackupWriterTests : IDisposable
    {
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "bw-" + Guid.NewGuid().ToString("N"));
        string Source => Path.Combine(_Dir, "data.db");
        string Folder => Path.Combine(_Dir, "backup");

        public BackupWriterTests()
        {
            Directory.CreateDirectory(_Dir);
            File.WriteAllBytes(Source, new byte[] { 1, 2, 3, 4, 5 });
        }

        public void Dispose() => Directory.Delete(_Dir, true);

        static int Run(params string[] args) => drametro.db.backupwriter.BackupWriter.Main(args);
        /// <summary>
        /// Leaves out the config file so only copies count; names start with a timestamp, so
        /// ordinal sorting puts the oldest first.
        /// </summary>
        string[] Names() => Directory.GetFiles(Folder).Select(Path.GetFileName).Where(n => n != "DalraVio.config").OrderBy(n => n).ToArray();
        /// <summary>
        /// Only the name of a fake copy matters for pruning, so a one-byte body is enough.
        /// </summary>
        void Fake(string name) => File.WriteAllBytes(Path.Combine(Folder, name), new byte[] { 9 });

        [Fact]
        public void FirstRunWritesIntervalCopyRerunSkipsForceWritesZeroCopy()
        {
            Assert.Equal(0, Run(Source, Folder));
            string first = Assert.Single(Names());
            // A first run tags its single copy with every interval, from [15] to [43200].
            Assert.Matches(@"^\d{4}-\d{2}-\d{2}-\d{2}-\d{2}-\d{2}-\[15\]\[30\]\[60\]\[120\]\[240\]\[1440\]\[10080\]\[43200\]$", first);
            Assert.Equal(File.ReadAllBytes(Source), File.ReadAllBytes(Path.Combine(Folder, first)));

            // An immediate rerun returns 1 and writes nothing, because no interval is due yet.
            Assert.Equal(1, Run(Source, Folder));
            Assert.Single(Names());

            // --force writes another copy, tagged [0].
            Assert.Equal(0, Run("--force", Source, Folder));
            Assert.Contains(Names(), n => n.EndsWith("-[0]"));
        }

        [Fact]
        public void ConfigInBackupFolderSetsIntervalsAndPrunesPastLimit()
        {
            Directory.CreateDirectory(Folder);
            // By the asserts below, "0:2" keeps two forced copies: of three fakes plus the new
            // copy, only 2020-01-03 and the new one remain. The "#" line stands beside it.
            File.WriteAllLines(Path.Combine(Folder, "DalraVio.config"), new[] { "# forced copies only", "0:2" });
            Fake("2020-01-01-00-00-00-[0]");
            Fake("2020-01-02-00-00-00-[0]");
            Fake("2020-01-03-00-00-00-[0]");

            Assert.Equal(0, Run("--force", Source, Folder));

            string[] names = Names();
            Assert.Equal(2, names.Length);
            Assert.Equal("2020-01-03-00-00-00-[0]", names[0]);
            Assert.EndsWith("-[0]", names[1]);
        }

        [Fact]
        public void DroppedCopyIsNotCountedWhenPruning()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(Path.Combine(Folder, "DalraVio.config"), new[] { "0:2" });
            Fake("2020-01-01-00-00-00-[0]");
            Fake("2099-01-01-00-00-00-[0]");

            // The newer backup makes the new copy drop itself: nothing written, nothing pruned.
            Assert.Equal(1, Run("--force", Source, Folder));
            Assert.Equal(new[] { "2020-01-01-00-00-00-[0]", "2099-01-01-00-00-00-[0]" }, Names());
        }

        [Fact]
        public void MissingArgumentReturnsTwo()
        {
            // One argument instead of two gives exit code 2.
            Assert.Equal(2, Run(Source));
        }

        [Fact]
        public void ConsoleToFileWritesFileAndGivesConsoleBack()
        {
            string file = Path.Combine(_Dir, "log.txt");
            // The longer old text checks that the file is truncated, so exactly "new" remains.
            File.WriteAllText(file, "an older and much longer text");
            TextWriter before = Console.Out;

            using (new ConsoleToFile(file))
                Console.Write("new");

            // After Dispose, Console.Out is the very writer it was before.
            Assert.Same(before, Console.Out);
            Assert.Equal("new", File.ReadAllText(file));
        }
    }
}
