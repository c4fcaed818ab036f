namespace cyrivo.winform
{
    /// <summary>
    /// Eine Seitenleiste des Hauptfensters, von der Factory gefunden und vom Bibliothekar erzeugt.
    /// </summary>
    public interface ISideBar : System.IDisposable
    {
    }
}
