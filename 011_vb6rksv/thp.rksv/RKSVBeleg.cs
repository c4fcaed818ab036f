using System;
using System.Text;
using DevExpress.Xpo;
using cyrivo.xpo;

namespace thp.rksv
{
    /// <summary>
    /// Ein Beleg einer Registrierkasse, fortlaufend je Kasse (KassenID) nummeriert; MaschinenCode ist
    /// der maschinenlesbare Code (QR) mit der Signatur als letztem Feld.
    /// </summary>
    [Indices("KassenID;Nummer")]
    public class RKSVBeleg : CYRIVOObject
    {
        /// <summary> Der JWS-Kopf der Signatursuite R1 (ES256). </summary>
        internal const string JWSHeader = "{\"alg\":\"ES256\"}";

        private string _KassenID;
        private int _Nummer;
        private RKSVBelegTyp _BelegTyp;
        private RKSVBelegStatus _BelegStatus;
        private DateTime _Zeitpunkt;
        private decimal _Summe;
        private long _Umsatzzaehler;
        private string _RechnNr;
        private string _ZDA;
        private string _Seriennummer;
        private string _MaschinenCode;

        protected RKSVBeleg(Session session) : base(session) { }

        [Size(50)]
        public string KassenID
        {
            get { return _KassenID; }
            set { SetPropertyValue("KassenID", ref _KassenID, value); }
        }

        public int Nummer
        {
            get { return _Nummer; }
            set { SetPropertyValue("Nummer", ref _Nummer, value); }
        }

        public RKSVBelegTyp BelegTyp
        {
            get { return _BelegTyp; }
            set { SetPropertyValue("BelegTyp", ref _BelegTyp, value); }
        }

        public RKSVBelegStatus BelegStatus
        {
            get { return _BelegStatus; }
            set { SetPropertyValue("BelegStatus", ref _BelegStatus, value); }
        }

        public DateTime Zeitpunkt
        {
            get { return _Zeitpunkt; }
            set { SetPropertyValue("Zeitpunkt", ref _Zeitpunkt, value); }
        }

        /// <summary> Der Betrag des Belegs; bei einem Storno negativ. </summary>
        public decimal Summe
        {
            get { return _Summe; }
            set { SetPropertyValue("Summe", ref _Summe, value); }
        }

        /// <summary> Der Umsatzzähler der Kasse nach diesem Beleg, in Cent. </summary>
        public long Umsatzzaehler
        {
            get { return _Umsatzzaehler; }
            set { SetPropertyValue("Umsatzzaehler", ref _Umsatzzaehler, value); }
        }

        public string RechnNr
        {
            get { return _RechnNr; }
            set { SetPropertyValue("RechnNr", ref _RechnNr, value); }
        }

        /// <summary> Der Zertifizierungsdiensteanbieter der Signatureinheit, z.B. "AT1". </summary>
        [Size(10)]
        public string ZDA
        {
            get { return _ZDA; }
            set { SetPropertyValue("ZDA", ref _ZDA, value); }
        }

        public string Seriennummer
        {
            get { return _Seriennummer; }
            set { SetPropertyValue("Seriennummer", ref _Seriennummer, value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string MaschinenCode
        {
            get { return _MaschinenCode; }
            set { SetPropertyValue("MaschinenCode", ref _MaschinenCode, value); }
        }

        /// <summary>
        /// Der Beleg als JWS (kompakt): Kopf, Code ohne Signaturfeld und Signatur, je Base64-URL.
        /// </summary>
        public string JWS
        {
            get
            {
                int i = MaschinenCode.LastIndexOf('_');
                return Base64Url(Encoding.UTF8.GetBytes(JWSHeader)) + "." + Base64Url(Encoding.UTF8.GetBytes(MaschinenCode.Substring(0, i)))
                    + "." + Base64Url(Convert.FromBase64String(MaschinenCode.Substring(i + 1)));
            }
        }

        internal static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
