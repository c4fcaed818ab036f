namespace drametro.scheduler.desktop.Properties
{
    internal partial class Resources
    {
        // Terminliste (AppointmentListMenuMinister): Titel der Ribbon-Seite
        internal static string AppointmentList => "Terminsuche";
    }
}
