/*
 * Tests the file and folder wrapper library on a temporary folder made for each test instance. It
 * covers path parsing and result codes, create, rename and delete, folder and file copy and move
 * with their events, text I/O, file versions, watching and shortcuts. Operations return
 * enFileFolderOperationSucceed codes, aliased R, so most assertions compare codes. pWrite
 * back-dates files so the copy tests can exercise replace modes that compare modification times.
 * pRead trims the newline that WriteText appends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using cyrivo.fso;
using Xunit;
using File = cyrivo.fso.File;
using R = cyrivo.fso.enFileFolderOperationSucceed;

namespace CyrivoBase.Tests
{
    /// <summary> 013 cyrivo.fso on a fresh temporary folder per test. </summary>
    public class FsoTests : IDisposable
    {
        readonly Folder _Tmp = new Folder(Folder.enFolderInitialize.CreateSubFolderTemp);

        public void Dispose() { _Tmp.Dispose(); _Tmp.Delete(); }

        File pWrite(string relpath, string text, int ageMinutes = 0)
        {
            // The relative path may contain subfolders; the file is created under _Tmp.
            File f = _Tmp.File(relpath);
            Assert.Equal(R.Succeeded, f.WriteText(text));
            // The write time is set after writing. With ageMinutes 10, the file is ten minutes
            // older than now, so a target written with age 5 is newer than it.
            System.IO.File.SetLastWriteTime(f.FullPath, DateTime.Now.AddMinutes(-ageMinutes));
            return f;
        }

        /// <summary>
        /// TrimEnd removes the newline WriteText adds, so file contents compare equal to the plain
        /// text that was written.
        /// </summary>
        static string pRead(string path) => System.IO.File.ReadAllText(path).TrimEnd();

        [Fact]
        public void PathsAreParsedWithResultCodesAndGermanTexts()
        {
            File f = new File("/var/daten/brief.txt");
            // A rooted forward-slash path is split into its folder part without the trailing
            // slash, the name, and the extension including the dot.
            Assert.Equal(("/var/daten", "brief.txt", "/var/daten/brief.txt", ".txt"), (f.Path, f.Name, f.FullPath, f.Extension));
            Assert.Equal((enRootType.Unix, true, R.Succeeded), (f.RootType, f.IsPathRooted, f.IsValidPathString));
            Assert.Equal(("/", "var"), (new Folder("/var").Path, new Folder("/var").Name));
            Assert.True(new Folder("/").IsRoot);
            Assert.Equal("/", new Folder("/").FullPath);
            // A relative path keeps its text as FullPath and has root type Unknown.
            Assert.Equal(("a", "a/b", enRootType.Unknown), (new Folder("a/b").Path, new Folder("a/b").FullPath, new Folder("a/b").RootType));
            // Spaces around each name are trimmed, the trailing dot of "a." is dropped and the
            // empty segment from "//" is removed, giving "/tmp/a/b".
            Assert.Equal("/tmp/a/b", FileFolderObject.TrimFileFolderNames(" /tmp/ a. //b "));

            Assert.Equal(R.InvalidPathOrFileStringNull, new Folder(null).IsValidPathString);
            Assert.Equal(R.InvalidPathOrFileStringEmpty, new Folder("").IsValidPathString);
            // A name ending in a dot and an empty segment are both InvalidPathOrFileName, while a
            // character such as * gives the separate code InvalidPathOrFileChars.
            Assert.Equal(R.InvalidPathOrFileName, new Folder("/a/b./c").IsValidPathString);
            Assert.Equal(R.InvalidPathOrFileName, new Folder("/a//c").IsValidPathString);
            Assert.Equal(R.InvalidPathOrFileChars, new Folder("/a/b*c").IsValidPathString);
            // An invalid path yields an empty FullPath. Passing true as the second argument trims
            // the names first, so "b." becomes "b" and the path is valid.
            Assert.Equal("", new Folder("/a//c").FullPath);
            Assert.Equal("/a/b/c", new Folder("/a/b./c", true).FullPath);

            Assert.Equal("Ungültiger Pfad- oder Dateinamezeichen", FileFolderObject.GetDescriptionForFileFolderOperationSucceed(R.InvalidPathOrFileChars));
            Assert.Equal("Erfolgreich", FileFolderObject.GetDescriptionForFileFolderOperationSucceed(R.foNothing));
            // Every member of the enum must have a description, so any new result code needs a
            // text too.
            foreach (R code in Enum.GetValues(typeof(R)))
                Assert.NotEmpty(FileFolderObject.GetDescriptionForFileFolderOperationSucceed(code));
        }

        [Fact]
        public void FoldersAndFilesAreCreatedRenamedAndDeleted()
        {
            Folder sub;
            // The nested path is created in one call and the last folder is returned; a rooted
            // path is refused as an invalid name.
            Assert.Equal(R.Succeeded, _Tmp.CreateSubFolders("a/b", out sub));
            Assert.True(sub.Exists);
            Assert.Equal(R.InvalidPathOrFileName, _Tmp.CreateSubFolders("/abs"));

            File f = sub.File("x.txt");
            Assert.Equal(R.Succeeded, f.Create());
            // Create on an existing file reports FileOrFolderAllreadyExists instead of overwriting
            // it.
            Assert.Equal(R.FileOrFolderAllreadyExists, f.Create());
            Assert.Equal(R.Succeeded, f.ChangeExtension(".csv"));
            // "tar.gz" without a leading dot and a name containing a slash are both rejected as
            // invalid characters, and the file stays unchanged.
            Assert.Equal(R.InvalidPathOrFileChars, f.ChangeExtension("tar.gz"));
            // After ReName the same File object points to y.csv, which the existence checks below
            // confirm.
            Assert.Equal(R.Succeeded, f.ReName("y.csv"));
            Assert.Equal(R.InvalidPathOrFileChars, f.ReName("c/y.csv"));
            Assert.True(sub.File("y.csv").Exists);
            Assert.False(sub.File("x.txt").Exists);

            Assert.Equal(R.Succeeded, _Tmp.CreateSubFolders("a/c"));
            // Renaming onto an existing sibling fails. After the rename to d, sub follows the new
            // name, and its Parent is still a.
            Assert.Equal(R.FileOrFolderAllreadyExists, sub.ReName("c"));
            Assert.Equal(R.Succeeded, sub.ReName("d"));
            Assert.True(_Tmp.File("a/d/y.csv").Exists);

            Assert.Equal(R.Succeeded, _Tmp.File("a/d/y.csv").Delete());
            // Deleting a removes the whole subtree, including d.
            Assert.Equal(R.Succeeded, sub.Parent.Delete());
            Assert.False(sub.Parent.Exists);
        }

        [Fact]
        public void FolderCopyTakesMatchingFilesWithItemAndCompleteEvents()
        {
            pWrite("src/a.txt", "a"); pWrite("src/b.tmp", "b"); pWrite("src/sub/c.txt", "c");
            pWrite("src/sub2/d.tmp", "d"); pWrite("src/skip/e.txt", "e");
            Folder src = _Tmp.SubFolders("src"), dest = _Tmp.SubFolders("ziel");
            var items = new List<string>();
            var completes = new List<string>();
            // Setting e.Skip in CopyMoveItem leaves the named item out, a subfolder together with
            // its contents.
            src.CopyMoveItem += (s, e) => { items.Add(e.Name); e.Skip = e.Name == "skip"; };
            src.CopyMoveComplete += (s, e) => completes.Add(e.Index + " " + e.Name + " " + e.FileFolderCopyMoveResult);

            // The source folder itself is copied under dest as src. With false, matching files are
            // copied, and a folder without a match, such as sub2, is not created.
            Assert.Equal(R.Succeeded, src.Copy(dest, new[] { "*.txt" }, false));
            // The expected order is folders before files, and sub's content before the top-level
            // file. b.tmp and sub2 never reach the handler.
            Assert.Equal(new[] { "skip", "sub", "c.txt", "a.txt" }, items);
            // Only the two copied files raise CopyMoveComplete, with Index 4 and 5 and the result
            // Copy.
            Assert.Equal(new[] { "4 c.txt Copy", "5 a.txt Copy" }, completes);
            Assert.Equal("c", pRead(dest.FullPath + "/src/sub/c.txt"));
            Assert.False(System.IO.File.Exists(dest.FullPath + "/src/b.tmp"));
            Assert.False(System.IO.Directory.Exists(dest.FullPath + "/src/sub2"));
            Assert.False(System.IO.Directory.Exists(dest.FullPath + "/src/skip"));

            // With true only folders are made. sub2, which holds a .tmp file, is created empty,
            // and sub, which holds none, is left out.
            Assert.Equal(R.Succeeded, src.Copy(_Tmp.SubFolders("nurOrdner"), new[] { "*.tmp" }, true));
            Assert.True(System.IO.Directory.Exists(_Tmp.FullPath + "/nurOrdner/src/sub2"));
            Assert.False(System.IO.File.Exists(_Tmp.FullPath + "/nurOrdner/src/sub2/d.tmp"));
            Assert.False(System.IO.Directory.Exists(_Tmp.FullPath + "/nurOrdner/src/sub"));
        }

        [Theory]
        [InlineData(enFileFolderReplaceMode.All, false, "neu-a", "neu-b", 2)]
        [InlineData(enFileFolderReplaceMode.Never, true, "alt-a", "alt-b", 1)]
        [InlineData(enFileFolderReplaceMode.New, false, "neu-a", "alt-b", 2)]
        [InlineData(enFileFolderReplaceMode.Skip, true, null, "alt-b", 1)]
        public void FolderCopyFollowsTheReplaceRules(enFileFolderReplaceMode mode, bool yesToAll, string a, string b, int asked)
        {
            // a.txt is 1 minute old and b.txt 10 minutes, while both targets are 5 minutes old. So
            // a is newer than its target and b older. As a result, New replaces only a, All
            // replaces both, and Never keeps both.
            pWrite("src/a.txt", "neu-a", 1); pWrite("src/b.txt", "neu-b", 10);
            pWrite("ziel/src/a.txt", "alt-a", 5); pWrite("ziel/src/b.txt", "alt-b", 5);
            Folder src = _Tmp.SubFolders("src");
            int asks = 0;
            // Setting YesToAll to true makes the first answer apply to the rest, so only one
            // question is asked. With Skip and YesToAll, the rows leave a unchecked and expect b
            // kept as it was.
            src.CopyMoveReplace += (s, e) => { asks++; e.ReplaceMode = mode; e.YesToAll = yesToAll; };

            src.Copy(_Tmp.SubFolders("ziel"));
            Assert.Equal(asked, asks);
            if (a != null) Assert.Equal(a, pRead(_Tmp.FullPath + "/ziel/src/a.txt"));
            Assert.Equal(b, pRead(_Tmp.FullPath + "/ziel/src/b.txt"));
        }

        [Fact]
        public void FolderCopyStopsOnCancelAndReportsErrors()
        {
            pWrite("src/a.txt", "a"); pWrite("src/b.txt", "b"); pWrite("src/c.txt", "c");
            Folder src = _Tmp.SubFolders("src");
            // Copying a folder into its own subfolder is refused with IsSubFolder, and a source
            // that does not exist gives FileOrDirNotFound.
            Assert.Equal(R.IsSubFolder, src.Copy(src.SubFolders("innen")));
            Assert.Equal(R.FileOrDirNotFound, _Tmp.SubFolders("fehlt").Copy(_Tmp));

            src.CopyMoveCancel += (s, e) => e.Cancel = true;
            Assert.Equal(R.AbortedOperation, src.Copy(_Tmp.SubFolders("abbruch")));
            // The cancel handler cancels at its first call, yet exactly one file is expected in
            // abbruch/src before the copy stops with AbortedOperation.
            Assert.Single(System.IO.Directory.GetFiles(_Tmp.FullPath + "/abbruch/src"));

            // a file in the way of a subfolder: that folder fails, the rest is copied
            pWrite("src/sub/x.txt", "x");
            // A file named sub sits exactly where the copy must create the folder fehler/src/sub.
            pWrite("fehler/src/sub", "im Weg");
            // A new Folder object for the same path carries none of src's handlers, so the cancel
            // handler above does not stop this copy.
            Folder src2 = new Folder(src.FullPath);
            var errors = new List<string>();
            // The test expects the error event to carry a negative result code.
            src2.CopyMoveError += (s, e) => errors.Add(e.Name + " " + e.FileFolderItemType + " " + (e.FileFolderOperationSucceed < 0));
            src2.Copy(_Tmp.SubFolders("fehler"));
            Assert.Equal(new[] { "sub Folder True" }, errors);
            // The folder error does not end the copy, so c.txt still arrives.
            Assert.Equal("c", pRead(_Tmp.FullPath + "/fehler/src/c.txt"));
        }

        [Fact]
        public void FilesAreCopiedAndMoved()
        {
            File f = pWrite("a.txt", "eins", 10);
            Folder target = _Tmp.SubFolders("ziel");
            Assert.Equal(R.Succeeded, f.Copy(target));
            Assert.Equal("eins", pRead(target.FullPath + "/a.txt"));

            var results = new List<enFileFolderCopyMoveResult>();
            // With mode New, a source older than the target is not copied over it.
            f.CopyMoveReplace += (s, e) => e.ReplaceMode = enFileFolderReplaceMode.New;
            f.CopyMoveComplete += (s, e) => results.Add(e.FileFolderCopyMoveResult);
            System.IO.File.WriteAllText(f.FullPath, "zwei");
            // The source is back-dated to 20 minutes, older than the 10-minute copy in ziel. So
            // the copy keeps "eins", and CopyMoveComplete reports None.
            System.IO.File.SetLastWriteTime(f.FullPath, DateTime.Now.AddMinutes(-20));
            Assert.Equal(R.Succeeded, f.Copy(target));
            Assert.Equal("eins", pRead(target.FullPath + "/a.txt"));
            // A File target copies the file under that file's name instead of the source's name.
            Assert.Equal(R.Succeeded, new File(f.FullPath).Copy(target.File("b.txt")));

            // A new File object without a replace handler cannot move onto the existing
            // ziel/a.txt.
            Assert.Equal(R.FileOrFolderAllreadyExists, new File(f.FullPath).Move(target));
            // Moving to c.txt removes the source, and f then no longer exists.
            Assert.Equal(R.Succeeded, f.Move(target.File("c.txt")));
            Assert.False(f.Exists);
            Assert.Equal("zwei", pRead(target.FullPath + "/c.txt"));
            // Only f's events are listed: None for the skipped copy, then Copy reported by the
            // move.
            Assert.Equal(new[] { enFileFolderCopyMoveResult.None, enFileFolderCopyMoveResult.Copy }, results.ToArray());
        }

        [Fact]
        public void TextIsWrittenAppendedAndRead()
        {
            File f = _Tmp.File("neu/brief.txt");
            // WriteText creates the missing folder neu and writes code page 1252 by default, each
            // text ending with a newline; AppendText adds a line the same way.
            Assert.Equal(R.Succeeded, f.WriteText("Grüße"));
            Assert.Equal(R.Succeeded, f.AppendText("Zeile 2"));
            string nl = Environment.NewLine;
            Assert.Equal("Grüße" + nl + "Zeile 2" + nl, Encoding.GetEncoding(1252).GetString(f.ReadFile()));
            Assert.Equal(R.Succeeded, f.WriteText("ü", Encoding.UTF8));
            // The UTF-8 output may begin with a byte order mark, which is trimmed before
            // comparing.
            Assert.Equal("ü" + nl, Encoding.UTF8.GetString(f.ReadFile()).TrimStart('\uFEFF'));
            // Reading a missing file gives an empty array rather than an exception.
            Assert.Empty(_Tmp.File("fehlt.txt").ReadFile());
        }

        [Fact]
        public void FileInfoAndVersionsAreRead()
        {
            File txt = pWrite("a.txt", "abc");
            File.FileInformation info = txt.FileInfo;
            // The length is three letters plus the newline WriteText appended.
            Assert.Equal(3 + Environment.NewLine.Length, info.Length);
            Assert.False(info.Version.HasVersion);
            // Setting ReadOnly on the info writes through to the file, and a new File object reads
            // it back.
            info.ReadOnly = true;
            Assert.True(new File(txt.FullPath).FileInfo.ReadOnly);

            File dll = new File(typeof(Folder).Assembly.Location);
            Assert.True(dll.FileInfo.Version.HasVersion);
            // The library's own assembly has a version, and it compares greater than the text
            // file's empty version.
            Assert.True(dll.FileInfo.Version > info.Version);

            // mode New compares versions before times: an equal version is not copied, even when newer
            File copy = _Tmp.File("v/cyrivo.fso.dll");
            Assert.Equal(R.Succeeded, dll.Copy(copy));
            System.IO.File.SetLastWriteTime(copy.FullPath, DateTime.Now.AddDays(-1));
            File again = new File(dll.FullPath);
            again.CopyMoveReplace += (s, e) => e.ReplaceMode = enFileFolderReplaceMode.New;
            Assert.Equal(R.Succeeded, again.Copy(copy));
            // The copy was back-dated by a day. Mode New left it in place because the versions are
            // equal, so its write time is still about a day old.
            Assert.True(System.IO.File.GetLastWriteTime(copy.FullPath) < DateTime.Now.AddHours(-1));
            Assert.Equal(dll.FileInfo.Version, new File(copy.FullPath).FileInfo.Version);
        }

        [Fact]
        public void WatchedFolderRaisesChangedAndRenamed()
        {
            var changed = new ManualResetEventSlim();
            var renamed = new ManualResetEventSlim();
            // Each handler reacts only to the file name under test and signals the waiting thread.
            _Tmp.Changed += (s, e) => { if (e.Name == "w.txt") changed.Set(); };
            _Tmp.Renamed += (s, e) => { if (e.Name == "neu.txt" && e.OldName == "alt.txt") renamed.Set(); };
            // A folder named alt.txt matches the *.txt filter, so its rename is reported as
            // neu.txt with OldName alt.txt.
            Folder folder = _Tmp.SubFolders("alt.txt");
            Assert.Equal(R.Succeeded, folder.Create());
            // Watching a folder that does not exist returns false, and a blank filter entry next
            // to *.txt is accepted.
            Assert.False(_Tmp.SubFolders("fehlt").Watch(new[] { "*.*" }, false));
            Assert.True(_Tmp.Watch(new[] { "*.txt", " " }, false));

            System.IO.File.WriteAllText(_Tmp.FullPath + "/w.txt", "x");
            // The events arrive on another thread, so the test waits up to ten seconds for each
            // signal.
            Assert.True(changed.Wait(10000));
            Assert.Equal(R.Succeeded, folder.ReName("neu.txt"));
            Assert.True(renamed.Wait(10000));
            // Setting Watching to false stops the watcher before the folder is disposed and
            // deleted.
            _Tmp.Watching = false;
            Assert.False(_Tmp.Watching);
        }

        [Fact]
        public void ShortcutIsWrittenAndReadBack()
        {
            File target = pWrite("ziel.txt", "x");
            using (Link link = new Link(target))
            {
                // A link made from a target is placed beside it, named after the target's full
                // name with .lnk appended.
                Assert.Equal(target.FullPath + ".lnk", link.FullPath);
                link.Arguments = "-n";
                link.Description = "Ziel öffnen";
                link.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
                link.Hotkey = Keys.Control | Keys.Z;
                Assert.Equal(R.Succeeded, link.Create());
            }
            using (Link link = new Link(target.FullPath + ".lnk"))
            {
                // A second Link opened on the .lnk path reads back every property written before
                // Create.
                Assert.Equal((target.FullPath, "-n", "Ziel öffnen"), (link.TargetPath, link.Arguments, link.Description));
                Assert.Equal((System.Diagnostics.ProcessWindowStyle.Maximized, Keys.Control | Keys.Z), (link.WindowStyle, link.Hotkey));
                Assert.Equal(enFileFolderItemType.Link, link.FileFolderItemType);
                // ChangeExtension on a link gives Unknown, while ReName keeps the .lnk extension,
                // so "neu" becomes neu.lnk.
                Assert.Equal(R.Unknown, link.ChangeExtension("txt"));
                Assert.Equal(R.Succeeded, link.ReName("neu"));
                Assert.Equal("neu.lnk", link.Name);
                Assert.True(link.Exists);
            }
        }
    }
}
