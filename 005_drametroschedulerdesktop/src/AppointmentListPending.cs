namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter der Terminliste, solange AppointmentList.cs (eigenes Issue) nicht im Build ist:
    /// die Terminsuche schickt ihre Nachrichten an dieses Modul, das in der Navigation noch fehlt.
    /// Mit der Terminliste entfällt diese Datei.
    /// </summary>
    internal class AppointmentList : BaseModule
    {
    }
}
