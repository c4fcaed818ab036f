using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using drametro.scheduler.desktop;
using SchedulerTests;

// The calendar session, the shared scheduler storage and the message director are process-wide: one test after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerOptions.Tests {
    /// <summary>
    /// The program as it starts on the sample practice (therapist 1, the admin), with its calendar module shown; the
    /// options popup opens from the calendar ribbon's "Optionen" button.
    /// </summary>
    public class OptionsFixture : SampleProgramFixture {
        public OptionsFixture() : base(new Size(1280, 1100)) {
            Module = (SchedulerModule)Form.ModulesNavigator.CurrentModule;
            Scheduler = Get<DesktopScheduler>(Module, "_Scheduler");
            OptionsButton = Form.Ribbon.Items.OfType<BarButtonItem>().Distinct().Single(b => b.Caption == "Optionen");
        }

        public SchedulerModule Module { get; }
        internal DesktopScheduler Scheduler { get; }
        public BarButtonItem OptionsButton { get; }
        internal UCSchedulerOptions Options => (UCSchedulerOptions)OptionsButton.DropDownControl.Controls[0];

        /// <summary>Opens the popup by the ribbon button and shows the tab of the page (its text).</summary>
        internal T Open<T>(string page) where T : Control {
            if (!OptionsButton.DropDownControl.Visible) OptionsButton.PerformClick();
            Pump();
            var tabs = Get<DevExpress.XtraTab.XtraTabControl>(Options, "_TabOptionen");
            tabs.SelectedTabPage = tabs.TabPages.Single(p => p.Text == page);
            Pump();
            return tabs.SelectedTabPage.Controls.OfType<T>().Single();
        }

        /// <summary>Closes the popup by its button.</summary>
        public void Close() {
            Find<DevExpress.XtraEditors.SimpleButton>(Get<Control>(Options, "_BtnPanel"), "OK").PerformClick();
            Pump();
        }

        /// <summary>A row as it is stored in the calendar's cache now.</summary>
        internal static T Stored<T>(int oid) => new UnitOfWork(XpoDefault.DataLayer).GetObjectByKey<T>(oid, true);

        /// <summary>The control of the type and name inside the parent.</summary>
        public static T Find<T>(Control parent, string name) where T : Control {
            return parent.Controls.OfType<T>().FirstOrDefault(c => c.Name == name)
                ?? parent.Controls.Cast<Control>().Select(c => Find<T>(c, name)).FirstOrDefault(c => c != null);
        }
    }
}
