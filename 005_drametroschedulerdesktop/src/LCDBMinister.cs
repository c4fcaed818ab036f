namespace drametro.scheduler.desktop
{
    /// <summary>
    /// Zugang zu den Listen des lokalen Caches und zum Speichern der GlobalSession.
    /// </summary>
    internal static class LCDBMinister
    {
        static XPCollResource _LCResources;
        static XPCollLCResourceSetting _CollLCResourceSetting;

        /// <summary>
        /// TRUE, solange CommitChanges schreibt: die Lese-Sperren der LC-Objekte gelten dann nicht,
        /// damit verborgene Werte unverändert gespeichert werden.
        /// </summary>
        public static bool IsCommitting { get; private set; }

        /// <summary>
        /// Alle Ressourcen (Therapeuten und Räume), beim ersten Zugriff geladen.
        /// </summary>
        public static XPCollResource LCResources => _LCResources ?? (_LCResources = new XPCollResource());

        /// <summary>
        /// Reihenfolge und Sichtbarkeit der Ressourcen für den aktuellen Benutzer.
        /// </summary>
        public static XPCollLCResourceSetting CollLCResourceSetting => _CollLCResourceSetting ?? (_CollLCResourceSetting = new XPCollLCResourceSetting());

        public static void CommitChanges()
        {
            IsCommitting = true;
            try
            {
                LCDBConnection.GlobalSession.CommitChanges();
            }
            finally { IsCommitting = false; }
        }

        /// <summary>
        /// Verwirft die Listen (nach dem Verbinden mit einem anderen Cache).
        /// </summary>
        internal static void Reset()
        {
            _LCResources = null;
            _CollLCResourceSetting = null;
        }
    }
}
