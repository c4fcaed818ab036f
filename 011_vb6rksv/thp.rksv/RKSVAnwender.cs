using System;
using DevExpress.Xpo;
using cyrivo.app.core;
using cyrivo.fso;
using cyrivo.xpo;

namespace thp.rksv
{
    /// <summary>
    /// Der RKSV-Anwender: ein Therapeut (ThpNr) mit seinen Mitgliedsdaten. Instance nennt seine
    /// Registrierkasse (die Kassen-ID); ohne sie ist keine Kasse eingerichtet und kein Beleg wird signiert.
    /// </summary>
    public class RKSVAnwender : CYRIVOObject
    {
        private int _ThpNr;
        private int _MitglNr;
        private string _Email;
        private string _Instance;
        private string _AESSchluessel;
        private DateTime? _DEPGesichert;

        protected RKSVAnwender(Session session) : base(session) { }

        public int ThpNr
        {
            get { return _ThpNr; }
            set { SetPropertyValue("ThpNr", ref _ThpNr, value); }
        }

        public int MitglNr
        {
            get { return _MitglNr; }
            set { SetPropertyValue("MitglNr", ref _MitglNr, value); }
        }

        [Size(20)]
        public string TitelVorDemNamen
        {
            get { return GetValue<string, TitelVorDemNamen>(); }
            set { SetValue<TitelVorDemNamen>(value); }
        }

        [Size(30)]
        public string Vorname
        {
            get { return GetValue<string, Vorname>(); }
            set { SetValue<Vorname>(value); }
        }

        [Size(60)]
        public string Nachname
        {
            get { return GetValue<string, Nachname>(); }
            set { SetValue<Nachname>(value); }
        }

        [Size(100)]
        public string Email
        {
            get { return _Email; }
            set { SetPropertyValue("Email", ref _Email, value); }
        }

        public string Instance
        {
            get { return _Instance; }
            set { SetPropertyValue("Instance", ref _Instance, value); }
        }

        /// <summary>
        /// Der AES-256-Schlüssel der Kasse für den Umsatzzähler (Base64); beim ersten Beleg erzeugt.
        /// </summary>
        public string AESSchluessel
        {
            get { return _AESSchluessel; }
            set { SetPropertyValue("AESSchluessel", ref _AESSchluessel, value); }
        }

        /// <summary>
        /// Wann das DEP zuletzt revisionssicher gespeichert wurde.
        /// </summary>
        public DateTime? DEPGesichert
        {
            get { return _DEPGesichert; }
            set { SetPropertyValue("DEPGesichert", ref _DEPGesichert, value); }
        }

        public bool HasKasse
        {
            get { return !string.IsNullOrEmpty(Instance); }
        }

        /// <summary>
        /// Der Ordner der Kasse im Datenordner: Sperrdateien, Bons, DEP-Export und (Stand-in) die
        /// Signaturkarte im Leser. Wird angelegt, wenn er fehlt.
        /// </summary>
        public Folder QRFolder
        {
            get
            {
                Folder myFolder = thp.rksv.VB6.DRAMETROFolder.DatenFolder.SubFolders("RKSV");
                if (!myFolder.Exists) { myFolder.Create(); }
                return myFolder;
            }
        }

        /// <summary>
        /// Das DEP ist je Quartal revisionssicher zu speichern: ist das im laufenden Quartal noch nicht
        /// geschehen, wird es exportiert und der Pfad der Exportdatei geliefert, sonst null.
        /// </summary>
        public string GetDEPFileRevisionsSicherheit()
        {
            if (!HasKasse) { return null; }
            if (DEPGesichert.HasValue && pQuartal(DEPGesichert.Value) == pQuartal(DateTime.Today)) { return null; }

            File myFile = QRFolder.File(string.Format("DEP{0}.json", ThpNr));
            new RKSVDEP(this).Export(myFile);
            return myFile.FullPath;
        }

        private static int pQuartal(DateTime date)
        {
            return date.Year * 4 + (date.Month - 1) / 3;
        }
    }
}
