/*
 * Persists a Patient tied to exactly one Person, with Serie and Schein child collections. The
 * concrete provider class for those collections depends on the current user's identity, and other
 * identities are refused. Befund data is queried fresh on each access, filtered by this patient
 * and the current Anwender. When the Person is attached, cross-validations link SozVersNr,
 * FingiertesGebDatum and the Person's Geburtsdatum. IsDirty also reflects changes to that Person.
 */
using System;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.security;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    public class Patient : PersonDekorierer,
                           IBefundProvider,
                           ISerienProvider
    {
        private bool _Disposed;
        private bool _IsDirtyDetecting;
        private RepositoryPatient _Repository;

        protected Patient(Session session) :
                base(session)
        {}

        #region Constructor/Destructor

        /// <summary>
        /// Repeated calls return at once. Child series are disposed only when their collection is
        /// already loaded. The finally block marks the object disposed and calls the base class
        /// even if disposing a child throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_Disposed) return;
            try
            {
                if (disposing)
                {
                    if (_Repository != null) _Repository.Dispose();
                    _Repository = null;
                    if (Coll_Serie.IsLoaded)
                    {
                        foreach (Serie serie in Coll_Serie)
                            serie.Dispose();
                        Coll_Serie.Dispose();
                    }
                }
            }
            finally
            {
                _Disposed = true;
                base.Dispose(disposing);
            }
        }

        #endregion

        #region Properties

        [Size(4)]
        public string SozVersNr
        {
            get { return GetValue<String,SozVersNr>(); }
            set { SetValue<SozVersNr>(value); }
        }

        [Size(6)]
        public string FingiertesGebDatum
        {
            get { return GetValue<String,FingiertesGebDatum>(); }
            set { SetValue<FingiertesGebDatum>(value); }
        }

        [Association, Persistent("FK_Person")]
        public Person Person
        {
            get { return GetParent<Person>(); }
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

        #endregion
        #region Children-Properties

        [Association(typeof(Serie)), Aggregated]
        private CYRIVOCollection Coll_Serie
        {
            get { return GetChildren(typeof(Serie)); }
        }

        [Association(typeof(Schein)), Aggregated]
        private CYRIVOCollection Coll_Schein
        {
            get { return GetChildren(typeof(Schein)); }
        }
        #endregion

        /// <summary>
        /// The Person must already be saved. An existing Patient is returned as is; otherwise a new
        /// one is created in the Person's session, linked and saved immediately, so callers always
        /// get a persisted Patient.
        /// </summary>
        public static Patient GetPatientByPerson(Person person)
        {
            if (person == null || person.IsNew)
                throw new Exception("Person muss gespeichert sein.");
            Patient result = person.Patient;
            if (result != null)
                return result;
            result = Factory.XPO.NewEO<Patient>(person.Session);
            result.Person = person;
            result.Save();
            return result;
        }

        /// <summary>
        /// Both overloads load the Person by Oid, one in the given session and one without a
        /// session argument.
        /// </summary>
        public static Patient GetPatientByPerson(Session session, int personOid)
        {
            return GetPatientByPerson(Factory.XPO.LoadEOByKey<Person>(session, personOid));
        }

        public static Patient GetPatientByPerson(int personOid)
        {
            return GetPatientByPerson(Factory.XPO.LoadEOByKey<Person>(personOid));
        }

        #region SerienProvider

        /// <summary>
        /// IsOwner is tested first, so an identity that is both owner and office gets the Anwender
        /// providers. Neither flag throws at the first access to the collection. Schein collections
        /// follow the same rule.
        /// </summary>
        protected override XPCollection CreateCollection(XPMemberInfo property)
        {
            if ("Coll_Serie".Equals(property.Name))
            {
                if (UserMinister.CurrentUserIdentity.IsOwner)
                    return new AnwenderSerienProvider(Session, this, property);
                if (UserMinister.CurrentUserIdentity.IsJustOffice)
                    return new OfficeSerienProvider(Session, this, property);
                throw new UserMinisterException("Unerlaubter Zugriff!");
            }
            if ("Coll_Schein".Equals(property.Name))
            {
                if (UserMinister.CurrentUserIdentity.IsOwner)
                    return new AnwenderScheinProvider(Session, this, property);
                if (UserMinister.CurrentUserIdentity.IsJustOffice)
                    return new OfficeScheinProvider(Session, this, property);
                throw new UserMinisterException("Unerlaubter Zugriff!");
            }
            return base.CreateCollection(property);
        }

        public SerienProvider SerienProvider
        {
            get { return (SerienProvider)Coll_Serie; }
        }

        internal ScheinProvider ScheinProvider
        {
            get { return (ScheinProvider)Coll_Schein; }
        }
        #endregion

        #region BefundProvider

        public BefundProvider BefundProvider
        {
            get 
            {
                // Runs a new query on every read, restricted to this patient and the current
                // Anwender. It loads the rows before wrapping them, so nothing is cached between
                // calls.
                XPCollection coll = Factory.XPO.GetEOCollByOperator
                        (
                            Session
                            , typeof(Befund)
                            , CriteriaOperator.And
                                (
                                    new BinaryOperator("FK_Patient", Oid)
                                    , new BinaryOperator("FK_Anwender", UserMinister.CurrentAnwender.Oid)
                                )
                        );
                coll.Load();
                return new BefundProvider(coll, this); 
            }
        }
        #endregion

        #region AssessmentsMinisterProvider

        /// <summary>
        /// Comes from the current Anwender's assessment minister and does not depend on this
        /// patient.
        /// </summary>
        public ApplicableAssessments AvailableAssessments
        {
            get { return UserMinister.CurrentAnwender.AssessmentMinister.ApplicableAssessments; }
        }
        #endregion

        public bool HideEmptyBefund
        {
            get { return true; }
        }

        /// <summary>
        /// Uses FingiertesGebDatum when it is set and valid; otherwise it uses the Person's
        /// Geburtsdatum as ddMMyy. With SozVersNr "1234" and birth date 5 March 1980 the result is
        /// "1234-050380". It returns "" only when both parts are empty.
        /// </summary>
        public string FullSozVersNr
        {
            get
            {
                string result;
                if (!String.IsNullOrEmpty(FingiertesGebDatum) && this["FingiertesGebDatum"].IsValid)
                    result = FingiertesGebDatum;
                else
                    result = Person.Geburtsdatum.HasValue ? Person.Geburtsdatum.Value.ToString("ddMMyy") : "";
                if (String.IsNullOrEmpty(result) & String.IsNullOrEmpty(SozVersNr))
                    return "";
                return String.Format("{0}-{1}", SozVersNr, result);
            }
        }

        public Patient Hauptversicherter
        {
            get {
                return null; 
            }
        }

        /// <summary>
        /// A null person, which includes any parent that is not a Person, registers nothing. The
        /// rule on Geburtsdatum is placed on the Person itself, so editing either object checks the
        /// other side.
        /// </summary>
        private void pAddValidation(Person person)
        {
            if (person == null) return;
            AddValidation("SozVersNr", "ValidationSozVersNrForGebDat", new ValidationSozVersNrForGebDatArg(person.Property("Geburtsdatum"), Property("FingiertesGebDatum")));
            AddValidation("FingiertesGebDatum", "ValidationFingDtmForSozVersNr", Property("SozVersNr"));
            person.AddValidation("Geburtsdatum", "ValidationGebDatForSozVersNr", new ValidationGebDatForSozVersNrArg(Property("SozVersNr"), Property("FingiertesGebDatum")));
        }

        #region Overrides

        /// <summary>
        /// The validations are wired before the base class stores the new parent.
        /// </summary>
        protected override void OnSetParent(CYRIVOObject newParent)
        {
            pAddValidation(newParent as Person);
            base.OnSetParent(newParent);
        }

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // typeof(Person).Name yields "Person", the name of the parent property being checked.
            validationList.AddCYRIVOValidation(new CYRIVOValidationParentIsNotNull(this, typeof(Person).Name));
            return base.OnValidating(validationList);
        }

        /// <summary>
        /// Pending changes on the linked Person also make the Patient count as changed.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                // The guard stops endless recursion when checking the person for changes leads
                // back to this patient's IsDirty; it returns before the try, so the flag stays set.
                if (_IsDirtyDetecting)
                    return false;

                try
                {
                    _IsDirtyDetecting = true;
                    return base.IsDirty || Person.IsDirty;
                }
                finally
                {
                    _IsDirtyDetecting = false;
                }
            }
        }

        protected override CYRIVORepository GetRepository()
        {
            if (_Repository == null)
                _Repository = new RepositoryPatient(this);
            return _Repository;
        }

        public override string ToString()
        {
            // After disposal the Person is not touched, and the base text is used instead.
            if (_Disposed || Person == null)
                return base.ToString();
            return Person.FullName;
        }
        #endregion
    }

    public class RepositoryPatient : CYRIVORepository
    {
        internal RepositoryPatient(Patient patient) : base(patient) {}
    }

}
