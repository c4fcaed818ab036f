/*
 * KrankenAnstalt is an Organisation stored in the parent table that also serves as an IZuweiser.
 * It adds a six-character VPNr and a nullable FACHID. Its address and phone texts are read through
 * the providers inherited from Organisation, and FACHID is mapped to a FACH object through
 * FACHList.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using cyrivo.fso;
using cyrivo.xpo;
using cyrivo.security;

using cyrivo.helper;

namespace  cyrivo.app.core
{
    #region // Class::KrankenAnstalt

    #region // Konstruktion

    [MapInheritance(MapInheritanceType.ParentTable)]
    public class KrankenAnstalt : Organisation, IZuweiser, IAdressProvider, IKontaktProvider
    {
        #region // Konstruktion

        protected KrankenAnstalt(Session session) : base(session)
        {            
        }

        #endregion

        #region // Zuweisungen

        #region // Single:Values
        [Size(6)]
        public string VPNr
        {
            get { return GetValue<string, VPNr>(); }
            set { SetValue<VPNr>(value); }
        }

        public int? FACHID
        {
            get { return GetValue<int?, FACHID>(); }
            set { SetValue<FACHID>(value); }
        }
        #endregion

        #region // Single:Multi
        /// <summary>
        /// This collection is private, so the Zuweiser association can only be reached from inside
        /// this class.
        /// </summary>
        [Association(typeof(Zuweiser))]
        private CYRIVOCollection Coll_Zuweiser
        {
            get
            {
                return GetChildren(typeof(Zuweiser));
            }
        }
        #endregion
        #endregion

        #region // Business-Logic

        [NonPersistent]
        public string Adresse
        {
            // Anschrift is the inherited address of kind "Anschrift", fetched through
            // GetAdresseOrNew on the address provider.
            get { return Anschrift.FullAdresse; }
        }

        [NonPersistent]
        public string Telefon
        {
            // Reads the contact of the kind named by the Telefon class and passes it through the
            // helper String.IfNull before returning it.
            get { return String.IfNull(KontaktProvider.GetKontaktOrNew(typeof(Telefon).Name)); }
        }

        [NonPersistent]
        public FACH FACH
        {
            get
            {
                // A FACHID that is null, 0 or negative gives null without a lookup. For example,
                // FACHID 0 returns null, while FACHID 12 returns FACHList.GetFACHbyID(12).
                if (FACHID.GetValueOrDefault(0) > 0)
                    return FACHList.GetFACHbyID(FACHID.Value);
                return null;
            }
            set
            {
                // Only the ID is stored. Assigning null clears FACHID, so the getter then returns
                // null.
                if (value != null)
                    FACHID = value.ID;
                else FACHID = null;
            }
        }

        /// <summary>
        /// This explicit implementation hands the persistent Oid to callers that see the object
        /// only as an IZuweiser.
        /// </summary>
        int IZuweiser.Oid
        {
            get { return Oid; }
        }
        #endregion
    }
    #endregion
    #endregion
}
