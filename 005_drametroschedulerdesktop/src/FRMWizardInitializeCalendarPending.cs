using DevExpress.XtraEditors;

namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Platzhalter des Einrichtungs-Assistenten, solange FRMWizardInitializeCalendar.cs (eigenes
    /// Issue) nicht im Build ist: statt der Einrichtung kommt die Meldung des
    /// AccessCalendarInitializer. Mit dem Assistenten entfällt diese Datei.
    /// </summary>
    internal class FRMWizardInitializeCalendar : XtraForm
    {
        internal FRMWizardInitializeCalendar(MainUserBase mainUser)
        {
            throw new CalendarInitializeException("Vor der Verwendung muss der Kalender vom Administrator eingerichtet werden.");
        }
    }
}
