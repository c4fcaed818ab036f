using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using drametro.helper;
using drametro.scheduler.desktop;
using SchedulerTests;
using Timer = System.Windows.Forms.Timer;

// The calendar session, the shared scheduler storage and the message director are process-wide: one test after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SchedulerPrint.Tests {
    /// <summary>
    /// The program as it starts on the sample practice (therapist 1, the admin): the calendar module first, then the
    /// print module opened from the navigation.
    /// </summary>
    public class PrintFixture : SampleProgramFixture {
        public PrintFixture() : base(new Size(1280, 1000)) {
            Calendar = (SchedulerModule)Form.ModulesNavigator.CurrentModule;
            Report = (ReportModule)Show(typeof(ReportModule));
        }

        public SchedulerModule Calendar { get; }
        public ReportModule Report { get; }

        /// <summary>Shows the module as a click in the navigation does (through the main window's message).</summary>
        internal BaseModule Show(Type module) {
            MsgDirector.Msg.Distribute(new MsgActivateThisModule(module));
            Pump();
            return Form.ModulesNavigator.CurrentModule;
        }

        public T Item<T>(string caption) where T : BarItem => Form.Ribbon.Items.OfType<T>().Distinct().Single(i => i.Caption == caption);

        /// <summary>The preview the print module shows.</summary>
        public ReportPreviewControlBase Preview => Get<ReportPreviewControlBase>(Report, "_ActiveReport");

        /// <summary>A ribbon editor of the shown preview (a field of its menu minister).</summary>
        public BarEditItem Edit(string field) => Get<BarEditItem>(Get<object>(Preview, "_MenuMinister"), field);

        /// <summary>Runs the action while each modal window that opens is handled by the answer (which closes it); returns their titles.</summary>
        public static string Answering(Func<Form, bool> answer, Action action) {
            string titles = "";
            using (var timer = new Timer { Interval = 100 }) {
                timer.Tick += (s, e) => {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    timer.Stop();
                    titles += dialog.Text + "|";
                    if (answer(dialog)) timer.Start();
                };
                timer.Start();
                action();
                Pump(100);
            }
            return titles;
        }
    }
}
