namespace drametro.scheduler.desktop.Properties
{
    internal partial class Resources
    {
        // Druck-Modul (ReportModule): Titel der Ribbon-Seite
        internal static string ReportModule => "Drucken";
    }
}
