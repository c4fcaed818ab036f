namespace thp.rksv
{
    /// <summary>
    /// Das Ergebnis eines Belegs. Leer, wenn für den Anwender keine Kasse eingerichtet ist.
    /// </summary>
    public class RKSVSuccessInfo
    {
        internal static readonly RKSVSuccessInfo Empty = new RKSVSuccessInfo(null);

        private readonly RKSVBeleg _Beleg;

        internal RKSVSuccessInfo(RKSVBeleg beleg)
        {
            _Beleg = beleg;
        }

        public bool IsEmpty { get { return _Beleg == null; } }
        public bool Succeded { get { return !IsEmpty && _Beleg.BelegStatus == RKSVBelegStatus.Signiert; } }
        public RKSVBelegStatus BelegStatus { get { return _Beleg.BelegStatus; } }
        public int BelegNr { get { return _Beleg.Nummer; } }
        /// <summary> Der maschinenlesbare Code des Belegs, der Inhalt des QR-Codes. </summary>
        public string QRCode { get { return _Beleg.MaschinenCode; } }
    }
}
