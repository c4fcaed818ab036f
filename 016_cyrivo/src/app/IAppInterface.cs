namespace cyrivo.app
{
    /// <summary>
    /// Kennzeichnet die Schnittstellen der Anwendung (IExtension, IPatientPayer, ...), deren Typen die Factory
    /// in den Programmbibliotheken findet.
    /// </summary>
    public interface IAppInterface
    {
    }
}
