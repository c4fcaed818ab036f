using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using cyrivo.app.core;
using cyrivo.fso;
using cyrivo.xpo;
using RKSVDevice;

namespace thp.rksv
{
    /// <summary>
    /// Die Regeln der Registrierkassensicherheitsverordnung (RKSV) für die Kasse eines Anwenders: Belege je
    /// Kasse fortlaufend nummerieren, den Umsatzzähler führen, mit der Signaturerstellungseinheit (SEE)
    /// signieren, verkettet mit dem vorigen Beleg, und den maschinenlesbaren Code (Suite R1) bilden.
    /// </summary>
    public sealed class RKSVMinister
    {
        private static readonly RKSVMinister _RKSV = new RKSVMinister();

        private RKSVMinister() { }

        public static RKSVMinister RKSV
        {
            get { return _RKSV; }
        }

        /// <summary>
        /// Das Ablaufdatum des Signaturzertifikats der Kasse; DateTime.MinValue, wenn keine Kasse eingerichtet ist.
        /// </summary>
        public DateTime GetNotAfter(RKSVAnwender anwender)
        {
            if (anwender == null || !anwender.HasKasse) { return DateTime.MinValue; }
            return RKSVSEE.Open(anwender).NotAfter;
        }

        /// <summary>
        /// Die Art der SEE: die Nummer ihres Zertifizierungsdiensteanbieters (AT1 gibt 1).
        /// </summary>
        public int GetSEEType(RKSVAnwender anwender)
        {
            if (anwender == null || !anwender.HasKasse) { throw new RKSVException("Keine Registrierkasse eingerichtet"); }
            return RKSVSEE.Open(anwender).Type;
        }

        public RKSVSuccessInfo ProcessBarBeleg(IFakturaInfo beleg, bool printBon, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature)
        {
            return pProcessBeleg(RKSVBelegTyp.BarBeleg, beleg, printBon, insistSignature);
        }

        public RKSVSuccessInfo ProcessStornoBeleg(IFakturaInfo beleg, bool printBon, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature)
        {
            return pProcessBeleg(RKSVBelegTyp.StornoBeleg, beleg, printBon, insistSignature);
        }

        /// <summary>
        /// Fragt, wohin der DEP-Export revisionssicher gespeichert wird (z.B. ein externer Datenträger),
        /// kopiert ihn dorthin und vermerkt das Datum beim Anwender.
        /// </summary>
        public void PromptFRMRKSVDEPRevisionsSicherheit(RKSVAnwender anwender, File depFile)
        {
            using (SaveFileDialog myDialog = new SaveFileDialog { Title = "DEP der Registrierkasse revisionssicher speichern", FileName = depFile.Name })
            {
                if (myDialog.ShowDialog() != DialogResult.OK) { return; }
                System.IO.File.Copy(depFile.FullPath, myDialog.FileName, true);
            }
            anwender.DEPGesichert = DateTime.Now;
            anwender.Save();
        }

        private RKSVSuccessInfo pProcessBeleg(RKSVBelegTyp typ, IFakturaInfo beleg, bool printBon, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature)
        {
            RKSVAnwender anwender = (beleg as IRKSVBeleg)?.Anwender;
            // Ohne eingerichtete Kasse wird nichts signiert: das Ergebnis ist leer.
            if (anwender == null || !anwender.HasKasse) { return RKSVSuccessInfo.Empty; }

            RKSVBeleg myLetzter = new RKSVDEP(anwender).Belege.LastOrDefault();
            decimal mySumme = beleg.Betrag.GetValueOrDefault();
            if (typ == RKSVBelegTyp.StornoBeleg) { mySumme = -Math.Abs(mySumme); }
            DateTime myJetzt = DateTime.Now;

            RKSVBeleg myBeleg = Factory.XPO.NewEO<RKSVBeleg>(anwender.Session);
            myBeleg.KassenID = anwender.Instance;
            myBeleg.Nummer = myLetzter == null ? 1 : myLetzter.Nummer + 1;
            myBeleg.BelegTyp = typ;
            myBeleg.Zeitpunkt = myJetzt.AddTicks(-(myJetzt.Ticks % TimeSpan.TicksPerSecond));
            myBeleg.Summe = mySumme;
            myBeleg.Umsatzzaehler = (myLetzter == null ? 0 : myLetzter.Umsatzzaehler) + (long)decimal.Round(mySumme * 100);
            myBeleg.RechnNr = beleg.FormatedRechnNr;

            // Fällt die SEE aus, bleiben Anbieter und Zertifikat die des vorigen Belegs.
            SignatureDevice mySEE = pOpenSEE(anwender, beleg, insistSignature);
            myBeleg.BelegStatus = mySEE == null ? RKSVBelegStatus.SEEAusgefallen : RKSVBelegStatus.Signiert;
            myBeleg.ZDA = mySEE == null ? (myLetzter == null ? "AT0" : myLetzter.ZDA) : "AT" + mySEE.Type.ToString(CultureInfo.InvariantCulture);
            myBeleg.Seriennummer = mySEE == null ? (myLetzter == null ? "" : myLetzter.Seriennummer) : mySEE.Serial;

            string myCode = string.Join("_", "", "R1-" + myBeleg.ZDA, myBeleg.KassenID, myBeleg.Nummer.ToString(CultureInfo.InvariantCulture),
                myBeleg.Zeitpunkt.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture),
                "0,00", "0,00", "0,00", pBetrag(mySumme), "0,00", // Normal, ermäßigt 1 und 2, Null (Heilbehandlung), besonders
                pUmsatzzaehler(anwender, myBeleg), myBeleg.Seriennummer, pSigVorigerBeleg(myBeleg.KassenID, myLetzter));
            byte[] mySignatur = mySEE == null ? Encoding.UTF8.GetBytes(RKSVSEE.AusfallText)
                : mySEE.Sign(Encoding.UTF8.GetBytes(RKSVBeleg.Base64Url(Encoding.UTF8.GetBytes(RKSVBeleg.JWSHeader)) + "." + RKSVBeleg.Base64Url(Encoding.UTF8.GetBytes(myCode))));
            myBeleg.MaschinenCode = myCode + "_" + Convert.ToBase64String(mySignatur);
            myBeleg.Save();

            if (printBon) { pPrintBon(anwender, myBeleg); }
            return new RKSVSuccessInfo(myBeleg);
        }

        /// <summary>
        /// Die SEE der Kasse, oder null, wenn sie nicht erreichbar ist. Wer auf der Signatur besteht, erfährt
        /// vorher vom Ausfall und kann den Beleg ohne Signatur durch eine Ausnahme verhindern.
        /// </summary>
        private static SignatureDevice pOpenSEE(RKSVAnwender anwender, IFakturaInfo beleg, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature)
        {
            try
            {
                return RKSVSEE.Open(anwender);
            }
            catch (RKSVException ex)
            {
                insistSignature?.Invoke(ex, new RKSVDEP(anwender), beleg);
                return null;
            }
        }

        private static string pBetrag(decimal betrag)
        {
            return betrag.ToString("0.00", CultureInfo.InvariantCulture).Replace('.', ',');
        }

        /// <summary>
        /// Der Umsatzzähler in Cent, AES-256-ICM verschlüsselt: der Schlüsselstrom ist der mit dem Kassenschlüssel
        /// verschlüsselte IV (die ersten 16 Byte von SHA-256 über Kassen-ID und Belegnummer). Ein Storno trägt "STO".
        /// </summary>
        private static string pUmsatzzaehler(RKSVAnwender anwender, RKSVBeleg beleg)
        {
            if (beleg.BelegTyp == RKSVBelegTyp.StornoBeleg) { return Convert.ToBase64String(Encoding.UTF8.GetBytes("STO")); }
            if (string.IsNullOrEmpty(anwender.AESSchluessel))
            {
                byte[] myKey = new byte[32];
                using (RandomNumberGenerator myRng = RandomNumberGenerator.Create()) { myRng.GetBytes(myKey); }
                anwender.AESSchluessel = Convert.ToBase64String(myKey);
            }
            using (SHA256 mySha = SHA256.Create())
            using (Aes myAes = Aes.Create())
            {
                myAes.Key = Convert.FromBase64String(anwender.AESSchluessel);
                myAes.Mode = CipherMode.ECB;
                myAes.Padding = PaddingMode.None;
                byte[] myIV = mySha.ComputeHash(Encoding.UTF8.GetBytes(beleg.KassenID + beleg.Nummer.ToString(CultureInfo.InvariantCulture))).Take(16).ToArray();
                byte[] myStrom = myAes.CreateEncryptor().TransformFinalBlock(myIV, 0, 16);
                byte[] myZaehler = BitConverter.GetBytes(beleg.Umsatzzaehler);
                if (BitConverter.IsLittleEndian) { Array.Reverse(myZaehler); }
                for (int i = 0; i < myZaehler.Length; i++) { myZaehler[i] ^= myStrom[i]; }
                return Convert.ToBase64String(myZaehler);
            }
        }

        /// <summary>
        /// Die Verkettung: die ersten 8 Byte von SHA-256 über den vorigen Beleg (JWS), beim ersten über die Kassen-ID.
        /// </summary>
        private static string pSigVorigerBeleg(string kassenID, RKSVBeleg letzter)
        {
            using (SHA256 mySha = SHA256.Create())
            {
                return Convert.ToBase64String(mySha.ComputeHash(Encoding.UTF8.GetBytes(letzter == null ? kassenID : letzter.JWS)).Take(8).ToArray());
            }
        }

        /// <summary>
        /// Der Bon für den Bondrucker des Hosts: eine Textdatei im Kassenordner.
        /// </summary>
        private static void pPrintBon(RKSVAnwender anwender, RKSVBeleg beleg)
        {
            anwender.QRFolder.File(string.Format("Bon{0}-{1}.txt", beleg.KassenID, beleg.Nummer)).WriteText(string.Join(Environment.NewLine,
                (anwender.TitelVorDemNamen + " " + anwender.Vorname + " " + anwender.Nachname).Trim(),
                (beleg.BelegTyp == RKSVBelegTyp.StornoBeleg ? "Storno " : "") + "Beleg " + beleg.KassenID + "/" + beleg.Nummer + " " + beleg.Zeitpunkt.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                "Rechnung " + beleg.RechnNr, "EUR " + pBetrag(beleg.Summe), beleg.MaschinenCode), Encoding.UTF8);
        }
    }
}
