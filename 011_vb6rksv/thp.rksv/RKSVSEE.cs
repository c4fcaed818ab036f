using System;
using RKSVDevice;

namespace thp.rksv
{
    /// <summary>
    /// Die Signaturerstellungseinheit (SEE) einer Kasse: die Karte im Leser der Kasse (Stand-in: die
    /// Datei &lt;Kassen-ID&gt;.see im Kassenordner).
    /// </summary>
    public static class RKSVSEE
    {
        /// <summary> Steht bei Ausfall der SEE statt der Signatur im Beleg. </summary>
        public static string AusfallText = "Sicherheitseinrichtung ausgefallen";

        internal static SignatureDevice Open(RKSVAnwender anwender)
        {
            try
            {
                return SignatureDevice.Open(anwender.QRFolder.File(anwender.Instance + ".see").FullPath);
            }
            catch (Exception ex)
            {
                throw new RKSVException("Die Signaturerstellungseinheit ist nicht erreichbar: " + ex.Message, ex);
            }
        }
    }
}
