namespace cyrivo.app.core
{
    /// <summary>
    /// Mitteilung der Prüffehler des aktiven Buchs an alle, die sie anzeigen.
    /// </summary>
    public class ValidationErrorInfoAnnounce : IAnnounce
    {
        public cyrivo.xpo.validation.ValidationErrorInfoList ValidationErrorInfoList;
    }
}
