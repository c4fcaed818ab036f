using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter des Dialogs für neue Patienten-Termine, solange FRMAddWorkAppointment (eigenes
    /// Issue) fehlt: ein leerer Dialog "Neuer Termin", der nur geschlossen wird. Mit dem Dialog
    /// entfällt diese Datei.
    /// </summary>
    internal class FRMAddWorkAppointment : XtraForm
    {
        public FRMAddWorkAppointment()
        {
            Text = "Neuer Termin";
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new LabelControl { Text = "Der Dialog für neue Patienten-Termine folgt.", Dock = DockStyle.Fill });
        }
    }
}
