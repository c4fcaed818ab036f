using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using drametro.scheduler;
using drametro.scheduler.desktop;
using Xunit;
using static SchedulerPrint.Tests.PrintFixture;
using static SchedulerTests.SampleProgramFixture;

namespace SchedulerPrint.Tests {
    /// <summary>
    /// The jobs of the print module through its ribbon items and the ribbon editors of its previews, and the calendar
    /// module's print and PDF export. A preview's pages are read as printed: their texts and their colours.
    /// </summary>
    public class PrintModuleTests : IClassFixture<PrintFixture> {
        readonly PrintFixture _F;

        public PrintModuleTests(PrintFixture fixture) {
            _F = fixture;
            UseCulture();
            if (!(_F.Form.ModulesNavigator.CurrentModule is ReportModule)) _F.Show(typeof(ReportModule));
        }

        List<Page> Pages => _F.Preview.Report.Pages;

        string Day(int fromMonday) => _F.Monday.AddDays(fromMonday).ToString("dddd, d. MMMM");

        /// <summary>Shows the style as a click on its ribbon item does (a click on the shown style keeps it).</summary>
        void Style(string caption) => _F.Item<BarCheckItem>(caption).PerformClick();

        /// <summary>What the user types or picks in a ribbon editor of the shown preview.</summary>
        void Enter(string field, object value) => _F.Edit(field).Editors[0].EditValue = value;

        static int CountPixels(Bitmap image, Func<Color, bool> which) {
            int count = 0;
            for (int y = 0; y < image.Height; y += 5)
                for (int x = 0; x < image.Width; x += 5)
                    if (which(image.GetPixel(x, y))) count++;
            return count;
        }

        [Fact]
        public void PrintStyles_EachShowsItsPreview_AndStyleAndColoursAreKeptInTheUserSettings() {
            var setting = LCSession.CurrentSession.UserSetting;
            var styles = new[] { "Tages\nformat", "Wochen\nformat", "Monat\nformat", "Drei\nteilung" };
            var types = new[] { typeof(PreviewControlDailyStyle), typeof(PreviewControlWeeklyStyle), typeof(PreviewControlMonthlyStyle), typeof(PreviewControlTrifoldStyle) };
            for (int i = styles.Length - 1; i >= 0; i--) {
                Style(styles[i]);
                Assert.IsType(types[i], _F.Preview);
                Assert.Equal((ReportStyles)i, setting.ReportStyle);
                Assert.Equal(new[] { styles[i] }, styles.Where(s => _F.Item<BarCheckItem>(s).Checked));
                Assert.Single(_F.Report.Controls.OfType<ReportPreviewControlBase>(), p => p.Visible);
            }
            // a click on the shown style keeps it
            Style(styles[0]);
            Assert.True(_F.Item<BarCheckItem>(styles[0]).Checked);
            Assert.IsType<PreviewControlDailyStyle>(_F.Preview);

            // the week: one page, all therapists and rooms, an appointment of a therapist and a room once
            Style(styles[1]);
            var week = Assert.Single(Pages).Texts;
            Assert.Contains(Day(6), week);
            Assert.Single(week, t => t.StartsWith("GRUBER Paul (1) 8:00-8:50"));
            Assert.Contains("Teambesprechung", week);
            // the month of the chosen interval: one page with its days, the appointments of its days (one text each)
            Style(styles[2]);
            var month = Assert.Single(Pages).Texts;
            DateTime first = ReportModule.GetSelectedInterval().Start;
            Assert.Equal(DateTime.DaysInMonth(first.Year, first.Month), month.Count(t => t.EndsWith(first.ToString(". MMM"))));
            var marks = new[] { "Erstbefundung", "Nacken", "Knie links", "MUSTER Max (2) 9:00-9:50", "Teambesprechung" };
            Assert.Equal(Enumerable.Range(0, 5).Where(d => _F.Monday.AddDays(d).Month == first.Month).Select(d => marks[d]), month.Where(marks.Contains));

            // print colours: grey scale and black and white print no colour; colour prints the colours again
            BarCheckItem colour(string caption) => _F.Form.Ribbon.Items.OfType<BarCheckItem>().Single(b => b.Caption == caption);
            colour("Graustufen").PerformClick();
            Assert.Equal(2, setting.ReportPrintColorSchema);
            Assert.Equal(0, CountPixels(Pages[0].Image, c => c.R != c.G || c.G != c.B));
            Assert.True(CountPixels(Pages[0].Image, c => c.R > 0 && c.R < 255) > 0);
            colour("Schwarz/weiß").PerformClick();
            Assert.Equal(3, setting.ReportPrintColorSchema);
            Assert.Equal(0, CountPixels(Pages[0].Image, c => c.ToArgb() != Color.Black.ToArgb() && c.ToArgb() != Color.White.ToArgb()));
            colour("Farbig").PerformClick();
            Assert.Equal(1, setting.ReportPrintColorSchema);
            Assert.True(CountPixels(Pages[0].Image, c => c.R != c.B) > 100);
        }

        [Fact]
        public void DailyPreview_DatesTimesResourceAllAppointmentsAndDayCount_RebuildThePages() {
            Style("Tages\nformat");
            // first shown: Monday to Friday of the calendar's week, the first therapist, a day a page
            Assert.Equal(5, Pages.Count);
            Assert.Equal(new[] { "Berger", Day(0), "MUSTER Max (1) 9:00-9:50", "Erstbefundung" }, Pages[0].Texts.Skip(13));

            Enter("_BarEditItemDateBis", _F.Monday.AddDays(1));
            Assert.Equal(new[] { Day(0), Day(1) }, Pages.Select(p => p.Texts[14]));
            // "+" at the start: from Tuesday; a start after the end takes the end along
            var from = (ButtonEdit)_F.Edit("_BarEditItemDateVon").Editors[0];
            from.PerformClick(from.Properties.Buttons.Single(b => b.Kind == ButtonPredefines.Plus));
            Assert.Equal(Day(1), Assert.Single(Pages).Texts[14]);
            Enter("_BarEditItemDateVon", _F.Monday.AddDays(3));
            Assert.Equal(_F.Monday.AddDays(3), _F.Edit("_BarEditItemDateBis").EditValue);
            Assert.Contains("MUSTER Max (2) 9:00-9:50", Assert.Single(Pages).Texts);

            // 10 to 12 o'clock leaves Thursday's 9:00 out; "all appointments" prints it below the day
            Enter("_BarEditItemTimeFrom", new DateTime(1, 1, 1, 10, 0, 0));
            Enter("_BarEditItemTimeTo", new DateTime(1, 1, 1, 12, 0, 0));
            Assert.Equal(new[] { "10:00", "11:00" }, Pages[0].Texts.Where(t => t.EndsWith(":00")));
            Assert.DoesNotContain("MUSTER Max (2) 9:00-9:50", Pages[0].Texts);
            _F.Edit("_BarEditCheckAllAppmt").CheckEditors[0].Checked = true;
            Assert.Contains("MUSTER Max (2) 9:00-9:50", Pages[0].Texts);
            // an end before the start runs over midnight
            Enter("_BarEditItemTimeTo", new DateTime(1, 1, 1, 9, 0, 0));
            Assert.Equal(TimeSpan.FromHours(33), ((ReportDailyStyle)_F.Preview.Report).VisibleTime.End);
            // a cleared end prints to midnight
            Enter("_BarEditItemTimeTo", null);
            Enter("_BarEditItemTimeFrom", new DateTime(1, 1, 1, 8, 0, 0));
            Assert.Equal(TimeSpan.FromHours(24), ((ReportDailyStyle)_F.Preview.Report).VisibleTime.End);

            // room 1 from Monday to Friday, two days a page
            Enter("_BarEditItemDateVon", _F.Monday);
            Enter("_BarEditItemDateBis", _F.Monday.AddDays(4));
            var rooms = (ImageComboBoxEdit)_F.Edit("_BarEditComboResourcen").Editors[0];
            rooms.SelectedIndex = rooms.Properties.Items.FindIndex(i => i.Description == "Raum 1");
            ((SpinEdit)_F.Edit("_BarEditItemDayCount").Editors[0]).Value = 2;
            Assert.Equal(3, Pages.Count);
            Assert.Equal(new[] { "Raum 1", Day(0), Day(1) }, Pages[0].Texts.Where(t => t == "Raum 1" || t.Contains(", ")));
            Assert.Contains("KLEIN Eva (1) 10:00-10:50", Pages[0].Texts);
            // a start on the day after the end takes the end along
            Enter("_BarEditItemDateVon", _F.Monday.AddDays(5));
            Assert.Equal(_F.Monday.AddDays(5), _F.Edit("_BarEditItemDateBis").EditValue);
            Enter("_BarEditItemDateVon", _F.Monday);
            Enter("_BarEditItemDateBis", _F.Monday.AddDays(4));
        }

        [Fact]
        public void TrifoldPreview_TheWeekToSunday_OnOneOrTwoPagesPerWeek_ForTheChosenTherapistOrRoom() {
            Style("Drei\nteilung");
            // first shown: the calendar week of the chosen interval, Monday to Sunday, on one page
            var page = Assert.Single(Pages).Texts;
            Assert.Equal(Enumerable.Range(0, 7).Select(Day), page.Where(t => t.Contains(", ") && !t.Contains(":")));

            ((ComboBoxEdit)_F.Edit("_BarEditItemPagesPerWeek").Editors[0]).SelectedIndex = 1;
            Assert.Equal(2, Pages.Count);
            Assert.Contains(Day(3), Pages[0].Texts);
            Assert.Equal(new[] { Day(4), Day(5), Day(6) }, Pages[1].Texts.Where(t => t.Contains(", ") && !t.Contains(":")));
            Enter("_BarEditItemDateBis", _F.Monday.AddDays(13));
            Assert.Equal(4, Pages.Count);

            var resources = (ImageComboBoxEdit)_F.Edit("_BarEditComboResourcen").Editors[0];
            resources.SelectedIndex = resources.Properties.Items.FindIndex(i => i.Description == "Huber");
            Assert.Contains("GRUBER Paul (1) 8:00-8:50", Pages[0].Texts);
            Assert.DoesNotContain(Pages.SelectMany(p => p.Texts), t => t.StartsWith("MUSTER"));
            // a start on the day after the end takes the end along
            Enter("_BarEditItemDateVon", _F.Monday.AddDays(14));
            Assert.Equal(_F.Monday.AddDays(14), _F.Edit("_BarEditItemDateBis").EditValue);
            Enter("_BarEditItemDateVon", _F.Monday);
            Enter("_BarEditItemDateBis", _F.Monday.AddDays(6));
        }

        [Fact]
        public void CalendarModule_PrintsWithSetup_AndExportsThePdf() {
            _F.Show(typeof(SchedulerModule));
            string spool = Path.Combine(Path.GetTempPath(), "PrintingSystemPrint");
            int printed = Directory.Exists(spool) ? Directory.GetFiles(spool).Length : 0;
            string shown = Answering(d => { d.Controls.OfType<Button>().Single(b => b.Text == "Drucken").PerformClick(); return false; },
                                     () => _F.Item<BarButtonItem>("Drucken mit Setup").PerformClick());
            Assert.Equal("Druckvorschau|", shown);
            Assert.Equal(printed + 1, Directory.GetFiles(spool).Length);

            string pdf = Path.Combine(Path.GetTempPath(), "Kalender-" + Guid.NewGuid().ToString("N") + ".pdf");
            string titles = Answering(d => {
                // the save dialog: the file name typed, then "Save"; then the message that the file was saved
                ComboBox name = d.Controls.OfType<ComboBox>().SingleOrDefault(c => c.Text == "Kalender-Export.pdf");
                if (name == null) { d.Close(); return false; }
                name.Text = pdf;
                d.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                return true;
            }, () => _F.Item<BarButtonItem>("Pdf-Export").PerformClick());
            Assert.StartsWith("Kalender als Pdf speichern|", titles);
            Assert.Equal("%PDF", File.ReadAllText(pdf).Substring(0, 4));
            File.Delete(pdf);
        }

        [Fact]
        public void WithoutTheCalendarModule_ThePrintModuleTakesToday() {
            var interval = typeof(ReportModule).GetField("_SelectedInterval", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            object kept = interval.GetValue(null);
            drametro.helper.MsgDirector.Msg.UnSubscribe(_F.Calendar);
            try {
                interval.SetValue(null, DevExpress.XtraScheduler.TimeInterval.Empty);
                Assert.Equal(DateTime.Today, ReportModule.GetSelectedInterval().Start);
            }
            finally {
                drametro.helper.MsgDirector.Msg.Subscribe(_F.Calendar);
                interval.SetValue(null, kept);
            }
        }
    }
}
