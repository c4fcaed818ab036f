/*
 * Persists an Anwender that wraps one Person, belongs to a Praxis and owns many child collections.
 * CreateCollection maps selected collection property names to dedicated provider classes, and the
 * typed accessors further down cast to those classes. Validation and saving both insist on at
 * least one User once the object has been saved. AssessmentMinister, ZuweiserProvider and the
 * repository are built lazily and cached per instance. The static helpers reload an Anwender by
 * Oid from Factory.XPO.GlobalSession.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.security;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class Anwender : PersonDekorierer
                            , IZuweiserProvider
    {
        #region Declaration

        private Guid _Guid;
        private AssessmentMinister _AssessmentMinister;
        private ZuweiserProvider _ZuweiserProvider;
        private RepositoryAnwender _Repository;
        #endregion

        #region Constructor/Destructor

        protected Anwender(Session session) :
                base(session)
        {}

        #endregion

        #region Properties

        [Association, Persistent("FK_Person")]
        public Person Person
        {
            get { return GetParent<Person>(); }
            // Outside loading, a Person can be assigned only while none is set; any later
            // assignment throws, even with the same value. During loading the check is skipped so
            // the stored link can be restored.
            set
            {
                if (!IsLoading && Person != null)
                    throw new CYRIVOObjectException("Bereits zugeordnet!");
                SetParent(value);
            }
        }

        protected override IPerson IPerson
        {
            get { return Person; }
        }

        [Association, Persistent("FK_Praxis")]
        public Praxis Praxis
        {
            get { return GetParent<Praxis>(); }
            set { SetParent(value); }
        }
        #endregion

        #region Children-Properties

        /// <summary>
        /// Each collection name here gets its provider type, and every other name falls through to
        /// the base class. EinnahmeProvider, AusgabeProvider, FahrtProvider, KRLProvider,
        /// VPContractProvider and GetPrivatePreisliste cast these collections to exactly these
        /// types. The name strings must therefore match the property names.
        /// </summary>
        protected override XPCollection CreateCollection(XPMemberInfo property)
        {
            if ("Coll_PLPos".Equals(property.Name))
                return new PLPosProvider(Session, this, property);
            if ("Coll_VPContract".Equals(property.Name))
                return new VPContractProvider(Session, this, property);
            if ("Coll_EAEinnahme".Equals(property.Name))
                return new EinnahmeProvider(Session, this, property);
            if ("Coll_EAAusgabe".Equals(property.Name))
                return new AusgabeProvider(Session, this, property);
            if ("Coll_EAFahrt".Equals(property.Name))
                return new FahrtProvider(Session, this, property);
            if ("Coll_EAFiskalJournal".Equals(property.Name))
                return new KRLProvider(Session, this, property);
            return base.CreateCollection(property);
        }

        [Association(typeof(User))]
        internal CYRIVOCollection Coll_User
        {
            get { return GetChildren(typeof(User)); }
        }

        [Association(typeof(Zertifikat)), Aggregated]
        internal CYRIVOCollection Coll_Zertifikat
        {
            get { return GetChildren(typeof(Zertifikat)); }
        }

        [Association(typeof(VPContract)), Aggregated]
        private CYRIVOCollection Coll_VPContract
        {
            get { return GetChildren(typeof(VPContract)); }
        }

        [Association(typeof(PLPos)), Aggregated]
        internal CYRIVOCollection Coll_PLPos
        {
            // The filter is reassigned on every access, so only positions with IsVP false are
            // visible, whatever a caller set before.
            get
            {
                CYRIVOCollection coll = GetChildren(typeof(PLPos));
                coll.Filter = new BinaryOperator("IsVP", false);
                return coll;
            }
        }

        [Association(typeof(PLPosKtg)), Aggregated]
        public CYRIVOCollection Coll_PLPosKtg
        {
            // Applies the same IsVP filter on every access. Sorting by Order ascending is added
            // only when no sorting exists, so a sorting set by a caller survives later reads.
            get
            {
                CYRIVOCollection coll = GetChildren(typeof(PLPosKtg));
                coll.Filter = new BinaryOperator("IsVP", false);
                if (coll.Sorting.Count == 0)
                    coll.Sorting = new SortingCollection(new SortProperty("Order", DevExpress.Xpo.DB.SortingDirection.Ascending));
                return coll;
            }
        }

        [Association(typeof(AndereKK)), Aggregated]
        public CYRIVOCollection Coll_AndereKK
        {
            get { return GetChildren(typeof(AndereKK)); }
        }

        [Association(typeof(Zuweiser))]
        private CYRIVOCollection Coll_Zuweiser
        {
            get { return GetChildren(typeof(Zuweiser)); }
        }

        #region EA

        [Association(typeof(EARechnung))]
        private CYRIVOCollection Coll_EARechnung
        {
            get { return GetChildren(typeof(EARechnung)); }
        }
        [Association(typeof(EAEinnahme))]
        private CYRIVOCollection Coll_EAEinnahme
        {
            get { return GetChildren(typeof(EAEinnahme)); }
        }
        [Association(typeof(EAAusgabe))]
        private CYRIVOCollection Coll_EAAusgabe
        {
            get { return GetChildren(typeof(EAAusgabe)); }
        }

        [Association(typeof(EAFahrt)), Aggregated]
        private CYRIVOCollection Coll_EAFahrt
        {
            get { return GetChildren(typeof(EAFahrt)); }
        }
        [Association(typeof(EARouteVorlage)), Aggregated]
        private CYRIVOCollection Coll_EARouteVorlage
        {
            get { return GetChildren(typeof(EARouteVorlage)); }
        }

        [Association(typeof(EAFiskalJournal)), Aggregated]
        private CYRIVOCollection Coll_EAFiskalJournal
        {
            get { return GetChildren(typeof(EAFiskalJournal)); }
        }

        public EinnahmeProvider EinnahmeProvider
        {
            get { return (EinnahmeProvider)Coll_EAEinnahme; }
           
        }

        public AusgabeProvider AusgabeProvider
        {
            get { return (AusgabeProvider)Coll_EAAusgabe; }
        }

        public FahrtProvider FahrtProvider
        {
            get { return (FahrtProvider)Coll_EAFahrt; }
        }

        public KRLProvider KRLProvider
        {
            get { return (KRLProvider)Coll_EAFiskalJournal; }
        }
        #endregion
        #endregion

        #region Attributes

        [Size(6)]
        public string VPNr
        {
            get { return GetValue<String, VPNr>(); }
            set { SetValue<VPNr>(value); }
        }

        [Size(30)]
        public string ProfessionName
        {
            get { return GetValue<String, ProfessionName>(); }
            // After loading, the value can change freely while the object is new or the current
            // ProfessionName is empty. Once a saved Anwender has a profession, any change throws.
            set
            {
                if (!IsLoading && !string.IsNullOrEmpty(ProfessionName) & !IsNew)
                    throw new PrimeMinisterException("Die Profession ist nicht änderbar");
                SetValue<ProfessionName>(value);
            }
        }

        public int? BLND
        {
            get { return GetValue<int?, BLND>(); }
            set { SetValue<BLND>(value); }
        }

        [Persistent]
        public Guid Guid
        {
            // An empty Guid is replaced by a new one in the field on first read, so the getter
            // never returns Guid.Empty.
            get
            {
                if (_Guid.Equals(Guid.Empty))
                    _Guid = Guid.NewGuid();
                return _Guid;
            }
            // Ignored unless the object is loading, so the stored value can only come from the
            // database.
            private set
            {
                if (!IsLoading)
                    return;
                SetPropertyValue("Guid", ref _Guid, value);
            }
        }
        #endregion

        #region Validation

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // Without a user, validation fails before the person and praxis checks are even added.
            // A new Anwender gets its user right after its first save (PrimeMinister, UserMinister).
            if (!IsNew && Coll_User.Count == 0)
                return false;
            // Both parents are required; these checks are added before the base class runs its own
            // validation.
            validationList.AddCYRIVOValidation(new CYRIVOValidationParentIsNotNull(this, "Person"));
            validationList.AddCYRIVOValidation(new CYRIVOValidationParentIsNotNull(this, "Praxis"));
            return base.OnValidating(validationList);
        }
        #endregion

        #region Persistence
        #region Save
        /// <summary>
        /// Deleted objects skip every check. A saved Anwender without any User cannot be saved
        /// again.
        /// </summary>
        protected override void OnSaving()
        {
            if (IsDeleted)
                return;
            if (!IsNew && Coll_User.Count == 0)
                throw new PrimeMinisterException("Dem Anwender muss ein User zugeordnet sein");
            if (IsNew)
            {
                Guid = Guid.NewGuid();
            }
            base.OnSaving();
        }
        #endregion
        #endregion

        #region Functions

        #region IsMandant

        public bool IsMandant
        {
            get { return Mandant != null; }
        }

        /// <summary>
        /// Scans the Person's Mandant collection for the entry whose Person has the same Oid and
        /// returns the first hit, or null. IsMandant is true exactly when this finds one.
        /// </summary>
        public Mandant Mandant
        {
            get
            {
                CYRIVOCollection eocMandant = Person.Coll_Mandant;
                for (int i = 0; i < eocMandant.Count; i++)
                    if (((Mandant)eocMandant[i]).Person.Oid == Person.Oid)
                        return (Mandant)eocMandant[i];
                return null;
            }
        }
        #endregion

        #region UserAndUserName

        /// <summary>
        /// Returns the first linked User whose Person Oid matches this Anwender's Person, or null.
        /// </summary>
        internal User User
        {
            get
            {
                CYRIVOCollection eocUser = Coll_User;
                for (int i = 0; i < eocUser.Count; i++)
                    if (((User)eocUser[i]).Person.Oid == Person.Oid)
                        return (User)eocUser[i];
                return null;
            }
        }

        /// <summary>
        /// UserName and UserID both dereference User, so they need a matching User to exist.
        /// </summary>
        public string UserName
        {
            get { return User.Name; }
        }

        public int UserID
        {
            get { return User.Oid; } 
        }
        #endregion

        #region GetProfession

        [NonPersistent]
        public IProfession Profession
        {
            get
            {
                // Looked up by exact name on every read, with no caching.
                return ProfessionList.Professions.Find(item => item.Name == ProfessionName);
            }
        }
        #endregion
        #region AssessmentMinister

        public AssessmentMinister AssessmentMinister
        {
            // Built once, from the copy of this Anwender loaded by Oid in the global session
            // rather than from this instance. The minister therefore works on that global copy
            // even when this object lives in another session.
            get
            {
                if (_AssessmentMinister == null)
                    _AssessmentMinister = new AssessmentMinister(Factory.XPO.GetEOByKey<Anwender>(Factory.XPO.GlobalSession, Oid));
                return _AssessmentMinister;
            }
        }
        #endregion

        #region ZuweiserProvider

        /// <summary>
        /// Loads the Anwender by Oid in the global session and returns that instance's cached
        /// provider, so repeated calls share one provider per loaded object.
        /// </summary>
        public static ZuweiserProvider GetZuweiserProvider(int anwenderOid)
        {
            return Factory.XPO.GetEOByKey<Anwender>(Factory.XPO.GlobalSession, anwenderOid).ZuweiserProvider;
        }

        public ZuweiserProvider ZuweiserProvider
        {
            get
            {
                if (_ZuweiserProvider == null)
                    _ZuweiserProvider = new ZuweiserProvider(this);
                return _ZuweiserProvider;
            }
        }

        #endregion
        #region Preisprovider

        /// <summary>
        /// Returns the filtered, non-VP price positions of the Anwender loaded by Oid in the global
        /// session.
        /// </summary>
        public static PLPosProvider GetPrivatePreisliste(int anwenderOid)
        {
            var anwender = Factory.XPO.GetEOByKey<Anwender>(Factory.XPO.GlobalSession, anwenderOid);
            return (PLPosProvider) anwender.Coll_PLPos;
        }
        #endregion
        #region VPContractProvider

        public VPContractProvider VPContractProvider
        {
            get
            {
                return (VPContractProvider)Coll_VPContract;
            }
        }

        public bool IsVP
        {
            // Delegates to VPContractProvider.IsVP with argument 0.
            get
            {
                return VPContractProvider.IsVP(0);
            }
        }
        #endregion
        #region Repository

        protected override CYRIVORepository GetRepository()
        {
            if(_Repository == null)
                _Repository = new RepositoryAnwender(this);
            return _Repository;
        }
        #endregion
        #endregion

        #region Overrides

        /// <summary>
        /// Falls back to the base text while no Person is linked.
        /// </summary>
        public override string ToString()
        {
            if (Person == null)
                return base.ToString();
            return Person.FullName;
        }
        #endregion
    }

    public class RepositoryAnwender : CYRIVORepository
    {
        internal RepositoryAnwender(Anwender anwender) : base(anwender) {}
    }
}
