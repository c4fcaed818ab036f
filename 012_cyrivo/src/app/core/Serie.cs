/*
 * Serie groups the treatments, findings, forms and invoices of one Patient for one Anwender. The
 * collection classes for Behandlung and Schein are chosen from the current user's role when XPO
 * builds them. An owner gets the Anwender providers, office staff get the Office providers, and
 * any other user gets an exception. The Anwender link is stored as a plain integer FK_Anwender
 * next to a cached Anwender object. Validation requires a Patient and an Anwender, and
 * UserIsAuthorised is true only for the owning Anwender.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using cyrivo.fso;

using cyrivo.xpo;

using cyrivo.helper;

using cyrivo.security;

namespace  cyrivo.app.core
{
    #region // Business::Serie

    public class Serie : CYRIVOObject, IBefundProvider
    {
        #region // Konstruktion
        /// <summary>
        /// ToString checks this flag so a disposed Serie does not read CreatedOn.
        /// </summary>
        private bool _Disposed = false;
       
        /// <summary>
        /// Holds the Anwender object for FK_Anwender. It is not persisted itself.
        /// </summary>
        private Anwender _Anwender = null;
        private RepositorySerie _Repository;
        /// <summary>
        /// The value -1 means no Anwender key has been assigned yet.
        /// </summary>
        private int _FK_Anwender = -1;

        protected Serie(Session session) : base(session)
        {

        }

        /// <summary>
        /// Marks the object as disposed and calls the base only on the first call. Nothing else is
        /// released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                }
                finally
                {
                    _Disposed = true;

                    base.Dispose(disposing);
                }
            }
        }
        #endregion

        #region // Zuweisungen
        #region // Single:Single
        [Association, Persistent("FK_Patient")]
        public Patient Patient
        {
            get { return GetParent<Patient>(); }
            private set { SetParent<Patient>(value); }
        }
        #endregion

        #region // Single:Multi

        protected override XPCollection CreateCollection(XPMemberInfo property)
        {
            if (property.Name.Equals("Coll_Behandlung"))
            {
                // The owner check comes before the office check. A user who is neither gets a
                // UserMinisterException the first time the collection is built.
                if (UserMinister.CurrentUserIdentity.IsOwner)
                    return new AnwenderBehandlungProvider(Session, this, property);
                if (UserMinister.CurrentUserIdentity.IsJustOffice)
                    return new OfficeBehandlungProvider(Session, this, property);
                throw new UserMinisterException("Unerlaubter Zugriff!");
            }

            if (property.Name.Equals("Coll_Schein"))
            {
                if (UserMinister.CurrentUserIdentity.IsOwner)
                    return new AnwenderScheinProvider(Session, this, property);
                if (UserMinister.CurrentUserIdentity.IsJustOffice)
                    return new OfficeScheinProvider(Session, this, property);
                throw new UserMinisterException("Unerlaubter Zugriff!");
            }

            // The Befund provider does not depend on the user's role.
            if (property.Name.Equals("Coll_Befund"))
                return new BefundProvider(Session, this, property);

            return base.CreateCollection(property);
        }

        [Association(typeof(Behandlung)), Aggregated]
        private CYRIVOCollection Coll_Behandlung
        {
            get { return GetChildren(typeof(Behandlung)); }
        }

        [Association(typeof(Befund)), Aggregated]
        private CYRIVOCollection Coll_Befund
        {
            get { return GetChildren(typeof(Befund)); }
        }

        [Association(typeof(Schein)), Aggregated]
        private CYRIVOCollection Coll_Schein
        {
            get
            {
                // The sort by VerordnungDatum ascending is applied only when no sorting is set
                // yet, so a sorting set elsewhere is kept.
                CYRIVOCollection gkvScheine = GetChildren(typeof(Schein));
                if (gkvScheine.Sorting.Count == 0)
                    gkvScheine.Sorting = new SortingCollection(new SortProperty(typeof (VerordnungDatum).Name, DevExpress.Xpo.DB.SortingDirection.Ascending));

                return gkvScheine;
            }
        }

        [Association(typeof(EARechnung))]
        private CYRIVOCollection Coll_EARechnung
        {
            get { return GetChildren(typeof(EARechnung)); }
        }
        #endregion
        #region // Single:Values
        [Persistent]
        public string TypeName
        {
            get { return GetValue<string,TypeName>(); }
            internal set { SetValue<TypeName>(value); }
        }
        #endregion

        #endregion

        #region // Business-Logic

        public override bool UserIsAuthorised
        {
            get
            {
                // The && short-circuits, so a non-owner gets false without either Anwender being
                // read. For an owner, this Serie's Anwender must be non-null.
                return UserMinister.CurrentUserIdentity.IsOwner && UserMinister.CurrentUserIdentity.Anwender.Oid == Anwender.Oid;
            }
        }

        [NonPersistent]
        public Anwender Anwender
        {
            get { return _Anwender; }
            internal set
            { 
                // Caches the object and writes its Oid into FK_Anwender through SetPropertyValue,
                // so the key change is tracked. Passing null throws at value.Oid.
                _Anwender = value;
                SetPropertyValue<int>("FK_Anwender", ref _FK_Anwender, value.Oid);
            }
        }

        [Persistent]
        public int FK_Anwender
        {
            get { return _FK_Anwender; }
            private set
            {
                // The setter is ignored when an Anwender is already cached or when the value is
                // below 1. For example, a value of 0 leaves FK_Anwender at -1.
                if (Anwender != null)
                    return;

                if (value < 1)
                    return;

                SetPropertyValue<int>("FK_Anwender", ref _FK_Anwender, value);
                // The Anwender is loaded from Factory.XPO.GlobalSession, not from this Serie's own
                // session.
                _Anwender = Factory.XPO.GetEOByKey<Anwender>(Factory.XPO.GlobalSession, value);
            }
        }

        public ApplicableAssessments AvailableAssessments
        {
            get
            {
                // This reads through Anwender, so it requires an Anwender to be set.
                return Anwender.AssessmentMinister.ApplicableAssessments;
            }
        }

        public SerienOrderInfo GetSerienOrderInfo()
        {
            return Patient.SerienProvider.GetSerienInfo(this);
        }

        public string SerienBeschriftung
        {
            get
            {
                // This is the text form of the same info that GetSerienOrderInfo returns. Both
                // require a Patient.
                return Patient.SerienProvider.GetSerienInfo(this).ToString();
            }
        }

        public BehandlungProvider BehandlungProvider
        {
            get { return (BehandlungProvider)Coll_Behandlung; }
        }

        internal ScheinProvider ScheinProvider
        {
            // The cast works because CreateCollection built Coll_Schein as either
            // AnwenderScheinProvider or OfficeScheinProvider.
            get { return (ScheinProvider)Coll_Schein; }
        }

        public Schein AddNewSchein(DateTime verordnungDatum)
        {
            // The new Schein is created by whichever role-specific provider CreateCollection
            // chose.
            return ScheinProvider.AddNewSchein(verordnungDatum);
        }

        public IList Scheine
        {
            get { return Coll_Schein.CYRIVOObjects; }
        }

        public BefundProvider BefundProvider
        {
            get { return (BefundProvider) Coll_Befund; }
        }

        public bool HideEmptyBefund
        {
            get
            {
                // Empty findings are never hidden for a Serie.
                return false;
            }
        }

        public List<Leistung> NichtVerrechneteLeistungen
        {
            get
            {
                List<Leistung> nichtVerrechneteLeistungen = new List<Leistung>();

                // Gathers uninvoiced Leistungen from each Schein in collection order, which is by
                // VerordnungDatum unless the sorting was changed. A Serie with no Schein gives an
                // empty list.
                foreach (Schein schein in Coll_Schein)
                    nichtVerrechneteLeistungen.AddRange(schein.NichtFakturierteLeistungen);
                return nichtVerrechneteLeistungen;
            }
        }

        public bool HasFaktura()
        {
            return Coll_EARechnung.Count > 0;
        }

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            validationList.AddCYRIVOValidation(new CYRIVOValidationParentIsNotNull(this, typeof(Patient).Name));

            // The Patient rule is added first. If no Anwender is set, the method returns false
            // without running the base validation.
            if (Anwender == null)
                return false;
            
            return base.OnValidating(validationList);
        }

        protected override CYRIVORepository GetRepository()
        {
            // Creates the RepositorySerie on the first call and reuses it afterwards.
            if (_Repository == null)
                _Repository = new RepositorySerie(this);
            return _Repository;
        }

        public override string ToString()
        {
            if (_Disposed)
                return base.ToString();
            // Shows the creation date in the current culture's short date format.
            return CreatedOn.ToShortDateString();
        }
        #endregion
    }
    #endregion 
 
    #region // Business.Repository::Serie
    /// <summary>
    /// RepositorySerie adds nothing to CYRIVORepository. It is the type that Serie.GetRepository
    /// creates.
    /// </summary>
    public class RepositorySerie : CYRIVORepository
    {
        internal RepositorySerie(Serie serie) : base(serie)
        {   
        }
    }
    #endregion 
}
