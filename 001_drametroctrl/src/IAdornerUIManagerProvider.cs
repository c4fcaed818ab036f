namespace drametro.ctrl
{
    using DevExpress.Utils.VisualEffects;

    /// <summary>
    /// Liefert dem GuideFlyoutPanel den AdornerUIManager (erstes Element: der Guide) und erfährt, welches Element
    /// die Hilfe-Tour als nächstes zeigt.
    /// </summary>
    public interface IAdornerUIManagerProvider
    {
        AdornerUIManager AdornerUIManager { get; }

        void HelpGuideSelectedElementChanging(object targetElement);
    }
}
