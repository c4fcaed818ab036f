using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using DevExpress.Xpo;
using cyrivo.xpo;
using System.Collections.Generic;
using cyrivo.helper.list;
using System.Text;

namespace cyrivo.app.core
{
    #region Zertifikat
    //REGION Zertifikat ----------------------------------------------------------------------------

    /// <summary>
    /// Eine X509 Zertifikat-BASE64 Text gestreamt in XPO-BLOB
    /// </summary>
    public sealed class Zertifikat : CYRIVOObject
    {

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="session">Die Session</param>
        internal Zertifikat(Session session) : base(session) { }

        /// <summary>
        /// Der Anbieter der Leistung
        /// </summary>
        [Association]
        [Persistent("FK_Anwender")]
        public Anwender Anwender
        {
            get { return GetParent<Anwender>(); }
            // The owner can only be assigned while the object is new or being loaded from the
            // database; later assignments are silently ignored.
            set { if (IsLoading || IsNew) SetParent(value); }
        }
        
        /// <summary>
        /// Der Zertifikatinhalt B64
        /// </summary>
        [Persistent]
        [Size(SizeAttribute.Unlimited)]
        public String BASE64
        {
            get { return GetValue<String, BASE64>(); }
            private set { SetValue<BASE64>(value); }
        }

        /// <summary>
        /// Der geparste Zertifikatinhalt
        /// </summary>
        [NonPersistent]
        public X509Certificate2 Certificate
        {
            // Every read parses the stored text again and returns a new certificate instance, so
            // repeated access is not cached.
            get { return ParseBASE64(this.BASE64); }
            // Only a new object takes a certificate; on a stored one the setter does nothing, so
            // the stored text never changes after saving.
            set { if (IsNew) this.BASE64 = ToBASE64(value); }
        }

        /// <summary>
        /// Lädt rekursiv die einzelnen Zertifate der Kette
        /// </summary>
        /// <returns>Die gefundenen Zertifikate</returns>
        internal IList<X509Certificate2> GetZertifizierungsKette()
        {
            var retVal = new List<X509Certificate2>();
            var chain = new X509Chain();
            // Revocation is checked online for every element of the chain, so building can be slow
            // or report errors without network access.
            chain.ChainPolicy = new X509ChainPolicy { RevocationMode = X509RevocationMode.Online, RevocationFlag = X509RevocationFlag.EntireChain };
            // The result of Build is ignored: the elements found are returned even when the chain
            // is not valid.
            chain.Build(this.Certificate);
            for (int index = 0; index < chain.ChainElements.Count; index++) {
                retVal.Add(chain.ChainElements[index].Certificate);
            }
            // Reset releases the chain state; the certificates already copied into the list stay
            // usable.
            chain.Reset();
            return retVal;
        }

        /// <summary>
        /// Die Zertifikatkette
        /// </summary>
        [NonPersistent]
        public X509Certificate2Collection ZertifikatKette
        {
            get
            {
                var retVal = new X509Certificate2Collection();
                var mem = this.CertChain;
                // With no stored chain an empty collection is returned, not null.
                if (mem == null) return retVal;
                    
                // The chain is stored as Base64 entries separated by commas, the same separator
                // the setter joins with; Base64 never contains a comma.
                foreach (string B64Cert in mem.Split(',')) {
                    retVal.Add(ParseBASE64(B64Cert));
                }
                return retVal;
            }
            set
            {
                // Like the certificate, the chain can only be set before the first save.
                if (!IsNew) return;
                JoinList<string> b64List = new JoinList<string>();
                foreach (X509Certificate2 cert in value) {
                    b64List.Add(ToBASE64(cert));
                }
                this.CertChain = b64List.Join(",");
            }
        }

        /// <summary>
        /// Die Zertifikatkette als BASE64
        /// </summary>
        [Persistent]
        [Size(SizeAttribute.Unlimited)]
        private String CertChain
        {
            get { return GetValue<String, CertChain>(); }
            set { SetValue<CertChain>(value); }
        }

        /// <summary>
        /// ist hier immer false. Zertifikate können nur von der Leistung aus entfernt werden
        /// </summary>
        public override Boolean IsDeletable { get { return false; } }

        /// <summary>
        /// Ist nur editierbar, solange es noch nicht gespeichert ist
        /// </summary>
        public override Boolean IsEditable { get { return IsNew; } }

        /// <summary>
        /// Validierung
        /// </summary>
        /// <param name="validationList"></param>
        /// <returns></returns>
        protected override Boolean OnValidating(CYRIVOValidationList validationList)
        {
            validationList.AddCYRIVOValidation(new CYRIVOZertifikatIsUnique(this));
            return base.OnValidating(validationList);
        }

        /// <summary>
        /// Prüft, ob ein Zertifikat mit der angegebenen Seriennummer bereits in einem gewissen Anwender enthalten ist.
        /// </summary>
        /// <param name="serialNr">Die zu prüfende Seriennummer</param>
        /// <returns></returns>
        public static bool IsUnique(string serialNr)
        {
            return CYRIVOZertifikatIsUnique.IsUnique(serialNr);
        }
        /// <summary>
        /// Parst den Übergebenen BASE64 Strom in ein X509Zertifikat
        /// </summary>
        /// <param name="pemBASE64">Der B64 Zertifikat Strom</param>
        /// <returns>Das gefundene Zertifikat</returns>
        public static X509Certificate2 ParseBASE64(String pemBASE64)
        {
            StringBuilder b64 = new StringBuilder(pemBASE64);
            // PEM header and footer are stripped so both bare Base64 and PEM text parse; line
            // breaks are ignored by Convert.FromBase64String.
            b64.Replace("-----BEGIN CERTIFICATE-----", "");
            b64.Replace("-----END CERTIFICATE-----", "");
            return new X509Certificate2(Convert.FromBase64String(b64.ToString()));
        }

        /// <summary>
        /// konvertiert ein X509Zertifikat in einen BASE64 Stream.
        /// </summary>
        /// <param name="cert">Der Zertifikatsinhalt</param>
        /// <returns>Der BASE64 Inhalt</returns>
        public static string ToBASE64(X509Certificate2 cert)
        {
            // Exports only the public DER part, so any private key is not stored.
            return Convert.ToBase64String(cert.Export(X509ContentType.Cert));
        }
        /// <summary>
        /// Exportiert als BASE64-String
        /// </summary>
        /// <returns></returns>
        public static string ExportBASE64(X509Certificate2 cert)
        {
            var builder = new StringBuilder();
            builder.AppendLine("-----BEGIN CERTIFICATE-----");
            builder.AppendLine(Convert.ToBase64String(cert.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
            builder.AppendLine("-----END CERTIFICATE-----");
            return builder.ToString();
        }

        /// <summary>
        /// Importiert ein Pfx in eine X509Collection 
        /// </summary>
        /// <param name="fullPathPFX">Das PFX File</param>
        /// <param name="certPwd">Das Zertifikatspasswort</param>
        /// <returns>Die Zertifikate</returns>
        public static X509Certificate2Collection Import(string fullPathPFX, string certPwd = null)
        {
            var retVal = new X509Certificate2Collection();
            // PersistKeySet keeps imported private keys in the key store after the collection is
            // released.
            retVal.Import(fullPathPFX, certPwd, X509KeyStorageFlags.PersistKeySet);
            return retVal;
        }

        /// <summary>
        /// Überschreibt das ToString() des implementierten Zertifikats
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Parsing can throw on damaged or empty content; ToString must not fail, so it falls
            // back to the base text.
            try
            {
                return Certificate.Subject;
            }
            catch (Exception)
            {
                return base.ToString();
            }
        }

        private class CYRIVOZertifikatIsUnique : CYRIVOValidationBase
        {
            internal CYRIVOZertifikatIsUnique(CYRIVOObject validable) : base(validable)
            {
                ErrorText = "Das Zertifikat ist bereits vorhanden";
            }


            protected Zertifikat Zertifikat
            {
                get
                {
                    return Validable as Zertifikat;
                }
            }
            public override bool Validate()
            {
                if (Zertifikat == null) return false;
                var certificates = GetZertifikate();
                for (int i = 0; i < certificates.Count; i++)
                {
                    Zertifikat cert = certificates[i];
                    // Two certificates count as duplicates when their serial numbers match; the
                    // Oid check keeps the object from matching itself.
                    if (Zertifikat.Oid != cert.Oid && Zertifikat.Certificate.GetSerialNumberString().Equals(cert.Certificate.GetSerialNumberString()))
                    {
                        return false;
                    }
                }
                return true;
            }

            internal static XPCollection<Zertifikat> GetZertifikate()
            {
                // Reads through a fresh session, so only saved certificates of all users are
                // compared, not unsaved ones in the current session.
                return new XPCollection<Zertifikat>(new CYRIVOSession());
            }

            internal static bool IsUnique(string serialNr)
            {
                foreach (var item in GetZertifikate())
                {
                    // Also compares against every stored certificate, regardless of user.
                    if (item.Certificate.GetSerialNumberString().Equals(serialNr)) return false;
                }
                return true;
            }
        }
    }
    public class CertChain : PropertyBaseMemo
    {
        protected CertChain()
        {
            AddValidation("ValidationStringNotEmpty");
        }
    }
    #endregion Zertifikat
}
