using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter des Termin-Editors (Seitenleiste), solange AppointmentEditor.cs (eigenes Issue)
    /// nicht im Build ist: bleibt leer und verborgen. Mit dem Editor entfällt diese Datei.
    /// </summary>
    internal class AppointmentEditor : BaseControl
    {
        public void InitializeEditor(Control owner)
        {
        }
    }
}
