namespace cyrivo.winform
{
    /// <summary>
    /// Das Menüband des Hauptfensters: das Menüband der Steuerelemente-Bibliothek, deren Seiten die Bücher und XOs
    /// für sich ein- und ausblenden.
    /// </summary>
    public class CYRIVORibbon : drametro.ctrl.MainRibbon
    {
    }
}
