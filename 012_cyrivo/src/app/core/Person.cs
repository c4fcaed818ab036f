/*
 * Person is the persistent record for a human, indexed by surname. It holds names, titles, birth
 * date and free-text fields. It links to users, Mandant, Anwender, Patient, Arzt, addresses,
 * contacts and relationships. The address, contact and relationship associations are built as
 * provider collections, so the typed properties below can cast them. Each role property returns
 * the object of its role collection, or null when that collection is empty. A RepositoryPerson is
 * created on first use and released in Dispose.
 */
using System;

using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using cyrivo.xpo;
using cyrivo.security;

using cyrivo.helper;

namespace  cyrivo.app.core
{
    #region // Class::Person

    /// <summary>
    /// Two indices are defined: one on Nachname alone and one composite index on Nachname followed
    /// by Vorname.
    /// </summary>
    [Indices("Nachname", "Nachname;Vorname")]
    public class Person : CYRIVOObject, IPerson, IAdressProvider, IKontaktProvider, IRelationshipProvider
    {
        #region // Konstruktion

        /// <summary>
        /// Guards Dispose so the repository release and the base dispose happen only on the first
        /// call.
        /// </summary>
        private bool _Disposed = false;
        /// <summary>
        /// Stays null until the first GetRepository call, and Dispose sets it back to null.
        /// </summary>
        private RepositoryPerson _Repository;

        protected Person(Session session) : base(session)
        {
            pAddValidation();
        }

        private void pAddValidation()
        {
            // Both Nachname and Vorname must be non-empty for the person to pass validation.
            Property("Nachname").AddValidation("ValidationStringNotEmpty");
            Property("Vorname").AddValidation("ValidationStringNotEmpty");
        }

        /// <summary>
        /// The repository is released only when disposing is true. The finally block still marks
        /// the object as disposed and calls the base, even if disposing the repository throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    if (disposing)
                    {
                        if (_Repository != null)
                            _Repository.Dispose();
                        _Repository = null;
                    }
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
        #region // Single:Multi

        /// <summary>
        /// Uses the same name-based mapping as Organisation, plus relationships. Renaming any of
        /// these three properties would break the casts in AdressProvider, KontaktProvider and
        /// RelationshipProvider.
        /// </summary>
        protected override XPCollection CreateCollection(XPMemberInfo property)
        {
            if (property.Name.Equals("Coll_Adresse"))
                return new AdressProvider(Session, this, property);

            if (property.Name.Equals("Coll_Kontakt"))
                return new KontaktProvider(Session, this, property);

            if (property.Name.Equals("Coll_Relationship"))
                return new RelationshipProvider(Session, this, property);

            return base.CreateCollection(property);
        }

        /// <summary>
        /// The user, Mandant and Anwender collections are internal so other classes in the assembly
        /// can reach them. The Patient and Arzt collections below are private and are read only
        /// through the role properties.
        /// </summary>
        [Association(typeof(User))]
        internal CYRIVOCollection Coll_User
        {
            get
            {
                return GetChildren(typeof(User));
            }
        }

        [Association(typeof(Mandant))]
        internal CYRIVOCollection Coll_Mandant
        {
            get { return GetChildren(typeof(Mandant)); }
        }

        [Association(typeof(Anwender))]
        internal CYRIVOCollection Coll_Anwender
        {
            get { return GetChildren(typeof(Anwender)); }
        }

        [Association(typeof(Patient))]
        private CYRIVOCollection Coll_Patient
        {
            get { return GetChildren(typeof(Patient)); }
        }

         [Association(typeof(Arzt))]
        private CYRIVOCollection Coll_Arzt
        {
            get { return GetChildren(typeof(Arzt)); }
        }

        [Association(typeof(Adresse))]
        private CYRIVOCollection Coll_Adresse
        {
            get { return GetChildren(typeof(Adresse)); }
        }

        [Association(typeof(Kontakt))]
        private CYRIVOCollection Coll_Kontakt
        {
            get { return GetChildren(typeof(Kontakt)); }
        }

        /// <summary>
        /// Only relationships are aggregated on Person, so they are deleted with it. Addresses and
        /// contacts are not aggregated here.
        /// </summary>
        [Association(typeof(Relationship)), Aggregated]
        private CYRIVOCollection Coll_Relationship
        {
            get { return GetChildren(typeof(Relationship)); }
        }
        #endregion

        #region // Single:Values

        [Size(50)]
        public string Nachname
        {
            get { return GetValue<string, Nachname>(); }
            set { SetValue<Nachname>(value); }
        }

        [Size(50)]
        public string Vorname
        {
            get { return GetValue<string, Vorname>(); }
            set { SetValue<Vorname>(value); }
        }

        [Size(20)]
        public string TitelVorDemNamen
        {
            get { return GetValue<string, TitelVorDemNamen>(); }
            set { SetValue<TitelVorDemNamen>(value); }
        }

        [Size(20)]
        public string TitelNachDemNamen
        {
            get { return GetValue<string, TitelNachDemNamen>(); }
            set { SetValue<TitelNachDemNamen>(value); }
        }

        public DateTime? Geburtsdatum
        {
            get { return GetValue<DateTime?, Geburtsdatum>(); }
            set { SetValue<Geburtsdatum>(value); }
        }

        public Int32? Geschlecht
        {
            get { return GetValue<Int32?, Geschlecht>(); }
            set { SetValue<Geschlecht>(value); }
        }

        [Size(20)]
        public string Anrede
        {
            get { return GetValue<string, Anrede>(); }
            set { SetValue<Anrede>(value); }
        }

        [Size(255)]
        public string Beruf
        {
            get { return GetValue<string, Beruf>(); }
            set { SetValue<Beruf>(value); }
        }

        [Size(255)]
        public string Sport
        {
            get { return GetValue<string, Sport>(); }
            set { SetValue<Sport>(value); }
        }

        [Size(255)]
        public string Anmerkung
        {
            get { return GetValue<string, Anmerkung>(); }
            set { SetValue<Anmerkung>(value); }
        }
        #endregion

        #endregion

        #region // Business-Logic
        public string FullName
        {
            get
            {
                // For example, Nachname "Berg" and Vorname "Lena" give "BERG Lena". If Vorname is
                // null, Concat leaves the trailing space, which the final Trim removes, giving
                // "BERG".
                var name = string.Concat(
                    cyrivo.helper.String.IfNull(Nachname).Trim().ToUpper(), // Use .ToUpper() to make it similar to a nickname
                    " ",
                    Vorname);
                return name.Trim();
            }
        }

        public string Alter
        {
            // Looks up the property object registered under the Geburtsdatum name through the
            // indexer and casts it to the Geburtsdatum property class. The age text comes from
            // that object's Alter, not from any calculation here.
            get { return ((Geburtsdatum)this[typeof(Geburtsdatum).Name]).Alter; }
        }


        public Anwender Anwender
        {
            get
            {
                // Returns Coll_Anwender.Object when the collection has any entry, and null
                // otherwise. Patient and Arzt below follow the same pattern.
                if(Coll_Anwender.Count > 0)
                    return (Anwender)Coll_Anwender.Object;
                return null;
            }
        }

        public Patient Patient
        {
            get
            {
                if(Coll_Patient.Count > 0)
                    return (Patient)Coll_Patient.Object;
                return null;
            }
        }

        public Arzt Arzt
        {
            get
            {
                if(Coll_Arzt.Count > 0)
                    return (Arzt)Coll_Arzt.Object;
                return null;
            }
        }

        public AdressProvider AdressProvider
        {
            get { return (AdressProvider)Coll_Adresse; }
        }

        public Adresse WohnAdresse
        {
            // WohnAdresse uses the same address kind "Anschrift" that Organisation uses for its
            // Anschrift.
            get { return AdressProvider.GetAdresseOrNew(typeof(Anschrift).Name);  }
        }
     
        public KontaktProvider KontaktProvider
        {
            get { return (KontaktProvider)Coll_Kontakt; }
        }

        public RelationshipProvider RelationshipProvider
        {
            get { return (RelationshipProvider)Coll_Relationship; }
        }

        /// <summary>
        /// Every address the provider holds adds a ValidIfNotEmpty validation before the base rules
        /// run.
        /// </summary>
        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            foreach(Adresse adresse in AdressProvider)
            {
                validationList.AddCYRIVOValidation(new CYRIVOValidationValidIfNotEmpty(adresse));
            }
            return base.OnValidating(validationList);
        }

        /// <summary>
        /// Creates the repository on the first call and then reuses it. Only one RepositoryPerson
        /// exists per person until Dispose clears the field.
        /// </summary>
        protected override CYRIVORepository GetRepository()
        {
            if (_Repository == null)
                _Repository = new RepositoryPerson(this);
            return _Repository;
        }

        /// <summary>
        /// Lists and displays therefore show the upper-cased surname form built by FullName.
        /// </summary>
        public override string ToString()
        {
            return FullName;
        }
        #endregion
    }
    #endregion

    #region // Class::RepositoryPerson

    /// <summary>
    /// RepositoryPerson adds nothing to CYRIVORepository. It is the type that Person.GetRepository
    /// creates.
    /// </summary>
    public class RepositoryPerson : CYRIVORepository
    {
        internal RepositoryPerson(Person person) : base(person)
        {
        }
    }
    #endregion
}
