using DevExpress.XtraEditors;
using DevExpress.XtraScheduler;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter der Kalender-Optionen im Ribbon, solange UCSchedulerOptions.cs (eigenes Issue)
    /// nicht im Build ist: das Menü zeigt nur einen Hinweis. Mit den Optionen entfällt diese Datei.
    /// </summary>
    public class UCSchedulerOptions : XtraUserControl
    {
        public UCSchedulerOptions()
        {
            Size = new System.Drawing.Size(300, 60);
            Controls.Add(new LabelControl { Text = "Die Optionen folgen.", Dock = System.Windows.Forms.DockStyle.Fill });
        }

        public SchedulerControl Scheduler { get; set; }
    }
}
