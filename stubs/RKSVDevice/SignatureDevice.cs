// Stand-in for an RKSV signature creation device (a signature card in its reader, or a cloud HSM), which
// can't be had here. A card is a file: the device type (the trust provider's number, 1 = AT1), the serial
// number and expiry of its certificate and its key. A card file that is missing is a device that does not
// answer. Mono has no ECDSA, so the card signs with RSA-SHA256 where a real card gives ES256.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

namespace RKSVDevice
{
    public class SignatureDevice
    {
        private string _Key;

        public int Type { get; private set; }
        public string Serial { get; private set; }
        public DateTime NotAfter { get; private set; }

        /// <summary>Issues a card: a new key and certificate serial number, written to cardFile.</summary>
        public static SignatureDevice Issue(string cardFile, int type, DateTime notAfter)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048))
            {
                byte[] serial = new byte[8];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) { rng.GetBytes(serial); }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(cardFile)));
                File.WriteAllLines(cardFile, new[] { type.ToString(CultureInfo.InvariantCulture), BitConverter.ToString(serial).Replace("-", ""),
                    notAfter.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), rsa.ToXmlString(true) });
            }
            return Open(cardFile);
        }

        /// <summary>Reaches the card; throws IOException when it does not answer.</summary>
        public static SignatureDevice Open(string cardFile)
        {
            if (!File.Exists(cardFile))
                throw new IOException("Die Signaturerstellungseinheit antwortet nicht (" + cardFile + ").");
            string[] lines = File.ReadAllLines(cardFile);
            return new SignatureDevice
            {
                Type = int.Parse(lines[0], CultureInfo.InvariantCulture),
                Serial = lines[1],
                NotAfter = DateTime.ParseExact(lines[2], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                _Key = lines[3]
            };
        }

        public byte[] Sign(byte[] data)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(_Key);
                return rsa.SignData(data, "SHA256");
            }
        }
    }
}
