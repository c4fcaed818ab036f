/*
 * Builds a small SQLite postcode table in a temp folder, points ExternListData.Loader at that
 * folder and drives an ExternListEdit: loading the list, typing to search, setting the value from
 * the list side and clearing it with Delete.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using cyrivo.app.list;
using cyrivo.fso;
using devx.ctrl;
using WinFormsTests;
using Xunit;

namespace DevxCtrl.Tests
{
    public class ExternListTests : IDisposable
    {
        readonly Folder _Tmp = new Folder(Folder.enFolderInitialize.CreateSubFolderTemp);

        /// <summary>
        /// Pooled SQLite connections are cleared first so that the database file is not held open
        /// when the folder is deleted.
        /// </summary>
        public void Dispose() { SQLiteConnection.ClearAllPools(); _Tmp.Delete(); }

        [Fact]
        public void EditLoadsTheListSearchesItAndTradesItsValueWithTheList()
        {
            using (var c = new SQLiteConnection("Data Source=" + _Tmp.File("PLZ.sqlite").FullPath))
            {
                c.Open();
                // ID is an INTEGER PRIMARY KEY, so the rows get IDs 1, 2 and 3 in insert order.
                new SQLiteCommand("CREATE TABLE Daten(ID INTEGER PRIMARY KEY, PLZ TEXT, Ort TEXT)", c).ExecuteNonQuery();
                foreach (string row in new[] { "'1010', 'Wien'", "'4020', 'Linz'", "'8010', 'Graz'" })
                    new SQLiteCommand("INSERT INTO Daten(PLZ, Ort) VALUES(" + row + ")", c).ExecuteNonQuery();
            }
            ExternListData.Loader.Folder = _Tmp;
            // Columns are counted from 0 as ID, PLZ, Ort, so DisplayColumn 2 shows the town, as
            // the Values order {2L, "4020", "Linz"} confirms.
            var edit = new ExternListEdit { DataSourceFile = "PLZ.sqlite", DisplayColumn = 2 };
            IExternList created = null;
            ExternListSearchColumnValuesEventArgs found = null;
            edit.ExternListCreated += e => created = e.ExternList;
            edit.SearchColumnValues += e => found = e;
            using (Ui.Show(edit))
            {
                edit.LoadExternListSource();
                Assert.Same(edit.ExternList, created);

                // Typing 'l' finds Linz (ID 2). This sets both the edit's text and the list value,
                // and SearchColumnValues reports the whole row.
                Ui.Call(edit, typeof(Control), "OnKeyPress", new KeyPressEventArgs('l'));
                Assert.Equal("Linz", edit.Text);
                Assert.Equal(2L, Convert.ToInt64(created.Value));
                Assert.Equal(new object[] { 2L, "4020", "Linz" }, found.Values);

                // The binding works both ways: setting the list value to 3 shows "Graz" in the
                // edit.
                created.Value = 3L;
                Assert.Equal("Graz", edit.Text);

                // Delete with the whole text selected clears the value
                edit.SelectAll();
                Ui.Call(edit, typeof(Control), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Delete));
                Assert.Null(created.Value);
                Assert.Empty(found.Values);
            }
        }
    }
}
