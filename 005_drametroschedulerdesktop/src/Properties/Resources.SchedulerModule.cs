namespace drametro.scheduler.desktop.Properties
{
    internal partial class Resources
    {
        // Kalender-Modul (SchedulerMenuMinister): Titel der Ribbon-Seite
        internal static string SchedulerModule => "Kalender";
    }
}
