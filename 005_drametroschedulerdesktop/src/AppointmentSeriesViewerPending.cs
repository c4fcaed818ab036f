using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter der Serienansicht, solange AppointmentSeriesViewer.cs (eigenes Issue) nicht im
    /// Build ist: bleibt leer und verborgen. Mit der Serienansicht entfällt diese Datei.
    /// </summary>
    internal class AppointmentSeriesViewer : BaseControl
    {
        public Control Owner { get; set; }
    }
}
