using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using drametro.helper;
using drametro.scheduler.desktop;
using Xunit;
using static SchedulerLists.Tests.ListsFixture;
using static SchedulerTests.SampleProgramFixture;

namespace SchedulerLists.Tests {
    /// <summary>
    /// The calendar's patient list through its own handlers: the search button and the auto-filter row, the button that
    /// creates a person (with the therapist selector), Enter in the filter row.
    /// </summary>
    [Collection("Program")]
    public class PatientListTests {
        readonly PatientList _List;
        readonly GridView _View;

        public PatientListTests(ListsFixture fixture) {
            fixture.Show("Kalender");
            _List = Get<PatientList>(fixture.Calendar, "_PatientList");
            _View = Get<GridView>(_List, "_GridViewPatients");
            _View.ClearColumnsFilter();
        }

        string[] Names => Enumerable.Range(0, _View.RowCount).Select(i => _View.GetRowCellValue(i, "LastName") + " " + _View.GetRowCellValue(i, "FirstName")).OrderBy(n => n).ToArray();

        /// <summary>Types into the auto-filter cell of the column, as the search button opens it.</summary>
        void Type(string field, string text) {
            Get<SimpleButton>(_List, "_BtnSearchPatient").PerformClick();
            _View.FocusedColumn = _View.Columns[field];
            _View.ShowEditor();
            _View.ActiveEditor.Text = text;
            Pump(100);
        }

        [Fact]
        public void SearchingByNamePhoneOrEmail_FiltersTheList_AndTellsWhatANewPersonNeeds() {
            Assert.Equal(new[] { "Gruber Paul", "Klein Eva", "Muster Max" }, Names.Where(n => !n.StartsWith("Neu")));
            Type("LastName", "mus");
            Assert.Equal(new[] { "Muster Max" }, Names);
            Assert.Equal(new[] { (int)_View.GetRowCellValue(0, "OID") }, _List.Selection);
            Assert.Equal("1 Person mit diesen Kriterien gefunden.", Get<LabelControl>(_List, "_InfoPanelExistingPatient").Text);
            Assert.Contains("Der Vorname darf nicht leer sein.", Get<LabelControl>(_List, "_InfoPanelNewPatient").Text);
            Assert.False(Get<SimpleButton>(_List, "_BtnAddPatient").Enabled);

            // the search button now ends the search; then phone and e-mail
            Get<SimpleButton>(_List, "_BtnSearchPatient").PerformClick();
            Assert.Equal(3, Names.Count(n => !n.StartsWith("Neu")));
            Type("Phone", "0676");
            Assert.Equal(new[] { "Gruber Paul" }, Names);
            _View.ClearColumnsFilter();
            Type("Email", "@mail.example");
            Assert.Equal(new[] { "Gruber Paul", "Muster Max" }, Names);
        }

        [Fact]
        public void ANewPerson_NeedsBothNames_AsksForItsTherapist_AndADuplicateIsAskedFor() {
            // no first name: Enter creates nothing and the button stays off
            Type("LastName", "Neumann");
            Raise(_View.ActiveEditor, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Pump();
            Assert.Empty(Names);
            Assert.False(Get<SimpleButton>(_List, "_BtnAddPatient").Enabled);

            // with both names: the therapist is asked for; cancelled, nothing is made; chosen (Huber), the person is made for Huber
            _View.FocusedColumn = _View.Columns["FirstName"];
            _View.ShowEditor();
            _View.ActiveEditor.Text = "Nora";
            var add = Get<SimpleButton>(_List, "_BtnAddPatient");
            Assert.True(add.Enabled);
            string asked = Answering(DialogResult.Cancel, () => add.PerformClick());
            Assert.StartsWith("Neuen Patienten aufnehmen", asked);
            Assert.Empty(Names);
            ImageComboBoxEdit therapist = null;
            Answering(() => add.PerformClick(), dialog => {
                therapist = Find<ImageComboBoxEdit>(dialog, "Berger");
                therapist.EditValue = therapist.Properties.Items.Single(i => i.Description == "Huber").Value;
                Find<SimpleButton>(dialog, "OK").PerformClick();
                return DialogResult.None;
            });
            Assert.Equal(new[] { "Berger", "Huber" }, therapist.Properties.Items.Select(i => i.Description));
            Pump(300);
            LCPatient created = new DevExpress.Xpo.XPCollection<LCPatient>().Single(p => p.LastName == "Neumann");
            Assert.Equal(LCDBMinister.LCResources.GetLCTherapist(2).Guid, created.CreatorTherapistGuid);
            Assert.Contains("Neumann Nora", Names);

            // the same name again: reported; No keeps the list, Yes makes a second one
            _View.ClearColumnsFilter();
            Type("LastName", "Neumann");
            _View.FocusedColumn = _View.Columns["FirstName"];
            _View.ShowEditor();
            _View.ActiveEditor.Text = "Nora";
            string duplicate = Answering(DialogResult.No, () => add.PerformClick());
            Assert.Contains("Eine Person mit gleichem Namen ist bereits vorhanden.", duplicate);
            Assert.Equal(1, new DevExpress.Xpo.XPCollection<LCPatient>().Count(p => p.LastName == "Neumann"));
            Answering(() => add.PerformClick(), box => DialogResult.Yes, selector => { Find<SimpleButton>(selector, "OK").PerformClick(); return DialogResult.None; });
            Pump(300);
            Assert.Equal(2, new DevExpress.Xpo.XPCollection<LCPatient>().Count(p => p.LastName == "Neumann"));
        }
    }
}
