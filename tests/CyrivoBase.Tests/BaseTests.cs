/*
 * Tests the error logger, the external SQLite lists, the postcode helpers and the image list
 * loaders, each against files in a temporary folder. Each test writes its own files into _Tmp and
 * points a process-wide object at them: the logger's ErrorFile or the list loader's Folder. The
 * results are then checked by reading the files back directly, through SQLite or LINQ to XML.
 * Dispose clears the SQLite connection pools before deleting the folder, so that no pooled
 * connection still holds a list file open.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using cyrivo.app;
using cyrivo.app.list;
using cyrivo.app.local;
using cyrivo.fso;
using Xunit;
using File = cyrivo.fso.File;

namespace CyrivoBase.Tests
{
    /// <summary> 015 cyrivo.base: error log, extern lists and postcodes (singletons, so one class). </summary>
    public class BaseTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance of the class per test, so every test gets its own new
        /// temporary subfolder for the files it writes.
        /// </summary>
        readonly Folder _Tmp = new Folder(Folder.enFolderInitialize.CreateSubFolderTemp);

        /// <summary>
        /// Pools are cleared first because a pooled SQLite connection can keep its file open, and
        /// the folder delete would then fail.
        /// </summary>
        public void Dispose() { SQLiteConnection.ClearAllPools(); _Tmp.Delete(); }

        /// <summary>
        /// The smallest CYRIVOException with a message and an inner exception. It lets the test
        /// check that the logger records AdditionalInformation and nested exceptions.
        /// </summary>
        class ListeException : CYRIVOException
        {
            public ListeException(string message, Exception inner) : base(message, inner) { }
        }

        /// <summary> A list file as the program ships them: table Daten, column 0 the ID. </summary>
        string pMakeList(string name, params string[] plzOrt)
        {
            string path = _Tmp.File(name).FullPath;
            using (var c = new SQLiteConnection("Data Source=" + path))
            {
                c.Open();
                // ID INTEGER PRIMARY KEY makes ID the rowid, so rows get 1, 2, 3 in insert order.
                // The tests rely on these numbers, for example 1020 Wien being ID 2.
                using (var cmd = new SQLiteCommand("CREATE TABLE Daten(ID INTEGER PRIMARY KEY, PLZ TEXT, Ort TEXT)", c)) cmd.ExecuteNonQuery();
                foreach (string row in plzOrt)
                    using (var cmd = new SQLiteCommand("INSERT INTO Daten(PLZ, Ort) VALUES(@plz, @ort)", c))
                    {
                        // Each row string is written as "PLZ|Ort" and split at the bar into the
                        // two columns.
                        cmd.Parameters.AddWithValue("@plz", row.Split('|')[0]);
                        cmd.Parameters.AddWithValue("@ort", row.Split('|')[1]);
                        cmd.ExecuteNonQuery();
                    }
            }
            // The full path is returned so that a test can open the file itself and check what the
            // list stored.
            return path;
        }

        [Fact]
        public void ErrorLogAppendsAnEntryPerException()
        {
            File log = _Tmp.File("FehlerProtokoll.xml");
            // The log starts as an empty root element, so the logger has a document to append
            // Exception elements to.
            log.WriteText("<Fehlerprotokoll/>");
            CYRIVOExceptions.Logger.ErrorFile = log;
            var ex = new ListeException("Liste fehlt", new IOException("innen"));
            ex.AdditionalInformation.Add("DB", "KAT.sqlite");
            CYRIVOExceptions.Logger.Write(ex);
            CYRIVOExceptions.Logger.Write(new InvalidOperationException("zwei"));

            // Each Write adds one Exception element. The first carries the AdditionalInformation
            // entry, and its inner exception appears as a nested Exception element.
            var entries = XDocument.Load(log.FullPath).Root.Elements("Exception").ToList();
            Assert.Equal(new[] { "Liste fehlt", "zwei" }, entries.Select(e => (string)e.Attribute("Message")).ToArray());
            Assert.Equal("KAT.sqlite", (string)entries[0].Element("AdditionalInformation").Element("Entry").Attribute("Value"));
            Assert.Equal("innen", (string)entries[0].Element("Exception").Attribute("Message"));

            // a log that is no XML document: the entry goes to the text file beside it
            log.WriteText("kein XML");
            CYRIVOExceptions.Logger.Write(new Exception("drei"));
            // The fallback text file takes the name of the XML log with the extension .txt.
            Assert.Contains("Message=\"drei\"", System.IO.File.ReadAllText(_Tmp.File("FehlerProtokoll.txt").FullPath));
        }

        [Fact]
        public void ExternListIsLoadedSearchedAndExtended()
        {
            string path = pMakeList("Post_AUT.sqlite", "1010|Wien", "1020|Wien", "8010|Graz");
            ExternListData.Loader.Folder = _Tmp;
            IExternDataTable list = ExternListData.Loader["Post_AUT.sqlite"];
            Assert.Equal(ExternDataTableState.Available, list.State);
            Assert.Equal(new[] { "ID", "PLZ", "Ort" }, list.Columns);
            Assert.Equal((3, "ID"), (list.Count, list.ValueMember));
            // Arguments line up with Columns, and null leaves a column out of the filter. So
            // (null, null, "Wien") matches IDs 1 and 2, and no arguments match all three rows.
            Assert.Equal(2L, list.SelectID(null, "1020", "Wien"));
            Assert.Equal(2, ((DataRow[])list.SelectDataRows(null, null, "Wien")).Length);
            Assert.Equal(3, ((DataRow[])list.SelectDataRows()).Length);
            Assert.Null(list.SelectDataRow(null, "9999"));
            // A value containing a quote is used as a plain filter value and simply finds nothing.
            Assert.Null(list.SelectID(null, "O'Brien"));

            object[] values = { null, "4020", "Linz" };
            Assert.NotNull(list.Insert(values));
            // Insert writes the new rowid back into values[0], here 4, and Count rises from 3 to
            // 4.
            Assert.Equal((4L, 4), (values[0], list.Count));
            using (var c = new SQLiteConnection("Data Source=" + path))
            {
                c.Open();
                // The new row is read straight from the file, so it must have been stored and not
                // only held in memory.
                Assert.Equal("Linz", new SQLiteCommand("SELECT Ort FROM Daten WHERE ID = 4", c).ExecuteScalar());
            }
            // A second lookup by the same name is expected to return the same instance.
            Assert.Same(list, ExternListData.Loader["Post_AUT.sqlite"]);

            // A missing list file throws, and the exception names the file under the key "DB".
            var missing = Assert.Throws<ExternListDataException>(() => ExternListData.Loader["fehlt.sqlite"]);
            Assert.Equal("fehlt.sqlite", missing.AdditionalInformation["DB"]);
        }

        [Fact]
        public void PostcodeRulesAndNewPostcodeStored()
        {
            // AUT and DEU report their fixed code lengths of 4 and 5, and USA is expected at
            // MaxPLZLength.
            Assert.Equal((4, 5, PostHelper.MaxPLZLength), (PostHelper.GetPLZLengthByISOA3("AUT"), PostHelper.GetPLZLengthByISOA3("DEU"), PostHelper.GetPLZLengthByISOA3("USA")));
            Assert.Equal((true, false), (PostHelper.GetPLZIsAlfaNumeric("GBR"), PostHelper.GetPLZIsAlfaNumeric("AUT")));
            Assert.Equal((true, false), (PostHelper.GetPLZIsConst("DEU"), PostHelper.GetPLZIsConst("USA")));
            // British and Dutch codes hold letters and a space: "SW1A 1AA", "1234 AB"
            Assert.Equal((PostHelper.MaxPLZLength, PostHelper.MaxPLZLength, false), (PostHelper.GetPLZLengthByISOA3("GBR"), PostHelper.GetPLZLengthByISOA3("NLD"), PostHelper.GetPLZIsConst("NLD")));

            // Post_XXX.sqlite is created empty and Post_AUT.sqlite with one row. The test then
            // expects EnsureDataSourceExists("DEU") to create Post_DEU.sqlite in the loader
            // folder.
            pMakeList("Post_XXX.sqlite");
            pMakeList("Post_AUT.sqlite", "1010|Wien");
            ExternListData.Loader.Folder = _Tmp;
            PostHelper.EnsureDataSourceExists("DEU");
            Assert.True(_Tmp.File("Post_DEU.sqlite").Exists);
            // A postcode counts as not new only when the exact PLZ and place pair exists; the same
            // code with another place name counts as new.
            Assert.False(PostHelper.GetPLZIsNew("AUT", "1010", "Wien"));
            Assert.True(PostHelper.GetPLZIsNew("AUT", "1010", "Wien Innere Stadt"));

            // InsertNewPLZ returns the stored row. The DEU list was empty, so its ID is 1.
            Assert.Equal(new object[] { 1L, "10115", "Berlin" }, PostHelper.InsertNewPLZ("DEU", "10115", "Berlin"));
            Assert.False(PostHelper.GetPLZIsNew("DEU", "10115", "Berlin"));
        }

        [Fact]
        public void ImageListsAreFilledFromTheSharedImages()
        {
            var commands = new DevExpress.Utils.ImageCollection();
            new ImageListLoader32x32(new List<string> { "Delete", "This", "OK", "Undo", "3Points", "Unbekannt" }, commands);
            // Six names are passed but five images come back in the given order, because
            // "Unbekannt" has no image.
            Assert.Equal(new[] { "Delete", "This", "OK", "Undo", "3Points" }, commands.Images.Keys.ToArray());
            Assert.Equal(32, commands.Images[0].Width);

            var all = new DevExpress.Utils.ImageCollection();
            // The 16x16 loader fills the collection while it is being constructed, and disposing
            // it right away leaves the images in place.
            using (new ImageListLoader16x16(all)) { }
            Assert.Contains("Information", all.Images.Keys);
            Assert.Equal(16, all.Images["Warning"].Height);
        }
    }
}
