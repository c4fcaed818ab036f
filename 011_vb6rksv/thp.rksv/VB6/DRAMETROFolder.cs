using cyrivo.fso;

namespace thp.rksv.VB6
{
    /// <summary>
    /// Der Datenordner des VB6-Hosts (DRAMETRO); die Anmeldung setzt ihn.
    /// </summary>
    public static class DRAMETROFolder
    {
        public static Folder DatenFolder { get; set; }
    }
}
