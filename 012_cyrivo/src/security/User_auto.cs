using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;

using cyrivo.fso;
using cyrivo.helper;
using cyrivo.app.core;
using cyrivo.xpo;

namespace cyrivo.security
{
    /// <summary>
    /// Implementierung von IUser
    /// </summary>
    internal sealed class User : XPObject, IUser, ISaveable, IWWWRepositoryProvider
    {
        /// <summary>
        /// Name der Eigenschaft Guid
        /// </summary>
        [Persistent("Guid")]
        private Guid _Guid = Guid.Empty;
        /// <summary>
        /// Name der Eigenschaft UserID
        /// </summary>
        [Persistent("UserID")]
        private int _UserID = -1;
        /// <summary>
        /// Name der Eigenschaft CreatedOn
        /// </summary>
        [Persistent("CreatedOn")]
        DateTime _CreatedOn = DateTime.Now;
        /// <summary>
        /// Name der Eigenschaft CreatedBy
        /// </summary>
        [Persistent("CreatedBy")]
        private int _CreatedBy = -1;
        /// <summary>
        /// Name der Eigenschaft Person
        /// </summary>
        Person _Person = null;
        /// <summary>
        /// Name der Eigenschaft Anwender
        /// </summary>
        Anwender _Anwender = null;
        /// <summary>
        /// Name des Users für den Login
        /// </summary>
        private string _Name = "";
        /// <summary>
        /// SHA256-Hash des Passworts des Users für den Login
        /// </summary>
        private string _Password = "";
        /// <summary>
        /// Set by the mapped setters only outside loading, and reset on save. Values read from the
        /// database therefore never mark the user dirty.
        /// </summary>
        bool _Changed = false;
        RepositoryUser _Repository = null;
        string _MetaDaten;

        #region Ctor
        /// <summary>
        /// Konstruktor.
        /// 
        /// Der Konstruktor ist intern, damit nur der UserMinister Instanzen erstellen kann.
        /// </summary>
        /// <param name="session">Die im Konstruktor zu verwendene Session. GlobalSession bei allen normalen Operationen verwenden!</param>
        internal User(Session session)
            : base(session)
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Guid des Users aus der DB.
        /// </summary>
        [PersistentAlias("_Guid")]
        public Guid Guid
        {
            get { return _Guid; }
        }
        /// <summary>
        /// Die beim ersten Speichern vergebene UserID.
        /// </summary>
        [PersistentAlias("_UserID"), Indexed(Unique = true)]
        public int UserID
        {
            get
            {
                return _UserID;
            }
        }
        /// <summary>
        /// Der dem angemeldeten Benutzer zugehörende Mandant 
        /// </summary>
        public Mandant UserAsMandant
        {
            get
            {
                // Requires Person to be set. Returns null when the lookup finds nothing or the
                // object is not a Mandant.
                return Person.Coll_Mandant.Lookup(Person.Oid) as Mandant;
            }
        }
        /// <summary>
        /// Der dem angemeldeten Benutzer zugehörende Anwender 
        /// </summary>
        public Anwender UserAsAnwender
        {
            get
            {
                // Requires both Person and Anwender to be set.
                return Person.Coll_Anwender.Lookup(Anwender.Oid) as Anwender;
            }
        }
        /// <summary>
        /// Datum
        /// </summary>
        [PersistentAlias("_CreatedOn")]
        public DateTime CreatedOn
        {
            get { return _CreatedOn; }
        }
        /// <summary>
        /// UserID des Benutzers, der den Benutzer angelegt hat
        /// </summary>
        [PersistentAlias("_CreatedBy")]
        public int CreatedBy
        {
            get { return _CreatedBy; }
            internal set { _CreatedBy = value; }
        }
        /// <summary>
        /// FK Person
        /// </summary>
        [Association(), Persistent("FK_Person")]
        internal Person Person
        {
            get { return _Person; }
            set
            {
                SetPropertyValue("Person", ref _Person, value);
                _Changed = !IsLoading;
            }
        }
        /// <summary>
        /// FK Anwender
        /// </summary>
        [Association(), Persistent("FK_Anwender")]
        internal Anwender Anwender
        {
            get { return _Anwender; }
            set { SetPropertyValue("Anwender", ref _Anwender, value); _Changed = !IsLoading; }
        }
        /// <summary>
        /// Collection der Rollen des Users
        /// </summary>
        [Association(typeof(RoleBase)), Aggregated()]
        internal XPCollection<RoleBase> Coll_Role
        {
            get
            {
                return GetCollection<RoleBase>("Coll_Role");
            }
        }
        #endregion

        #region OnSaving und verwandte funktions
        /// <summary>
        /// Überschrieben.
        /// Vergibt beim ersten Speichern UserID, Guid und CreatedBy.
        /// </summary>
        protected override void OnSaving()
        {
            // Deleted users get no ID and no validation.
            if (IsDeleted) { return; }
            // UserID stays -1 until the first save assigns it. Later saves only clear the change
            // flag.
            if (UserID > -1)//nicht erster speichervorgang
            {
                _Changed = false;
                pOnSavingMetaDaten();
                return; // _CreatedOn und _CreatedBy bleiben gleich!
            }

            // Validity is enforced only on the first save.
            if (!IsValid)
            {
                throw new UserMinisterException("Person, Anwender und Name dürfen nicht null sein");
            }

            // The ID is drawn in a separate unit of work on the global session's data layer.
            // Accept is reached only if CommitChanges did not throw.
            using (UnitOfWork uow = new UnitOfWork(UserMinister.Session.DataLayer))
            {
                using (SequenceGenerator<User> gen = new SequenceGenerator<User>(UserMinister.Session.DataLayer))
                {
                    // SetPropertyValue lets XPO see the new UserID within the running save.
                    SetPropertyValue("UserID", ref _UserID, (int)gen.GetNextId());
                    uow.CommitChanges();
                    gen.Accept();   //gesperrte ID zurückschreiben
                }
            }

            // Guid has no setter, so this first save is the only place it is assigned.
            _Guid = Guid.NewGuid();
            // CreatedBy holds the logged-in user's UserID, or 0 when there is no identity.
            CreatedBy = (UserMinister.CurrentUserIdentity == null) ? 0 : UserMinister.CurrentUserIdentity.UserID;
            _Changed = false;

            pOnSavingMetaDaten();
        }
        private void pOnSavingMetaDaten()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name für den Login
        /// </summary>
        [Size(12), Indexed(Unique = true)]
        public string Name
        {
            get { return _Name; }
            set
            {
                SetPropertyValue("Name", ref _Name, value);
                _Changed = !IsLoading;
            }
        }
        /// <summary>
        /// Pwd für den Login
        /// </summary>
        [Persistent(), Size(64)]
        public string PassWord
        {
            // The getter is private, so the stored hash is only readable inside User.
            private get { return _Password; }
            set
            {
                // While loading, the value is already the stored hash and is kept as is. Any other
                // assignment hashes the plain text first.
                string hashed = IsLoading ? value : new SHA256().GetHashString(cyrivo.helper.String.IfNull(value));
                SetPropertyValue("PassWord", ref _Password, hashed);
                _Changed = !IsLoading;
            }
        }

        internal bool IsPasswordCorrect(string pwd)
        {
            SHA256 hasher = new SHA256();
            string stored = cyrivo.helper.String.IfNull(PassWord);
            // An empty stored value is compared as the hash of an empty string. Such a user
            // matches only an empty password.
            if (stored == "")
            {
                stored = hasher.GetHashString("");
            }
            string given = hasher.GetHashString(cyrivo.helper.String.IfNull(pwd));
            // Ordinal comparison keeps the byte-per-character hash strings exact.
            return string.Equals(stored, given, StringComparison.Ordinal);
        }
        #endregion

        #region Information zum Anwender des Users
        /// <summary>
        /// Der Berufsname des Anwenders des Users
        /// </summary>
        [NonPersistent()]
        public string ProfessionName
        {
            get
            {

                // The name is cached once found. The fallback for a missing person or Anwender is
                // returned without caching, so it is looked up again next time.
                if (_ProfessionName == "")
                {
                    if (_Person == null)
                    {
                        return NonProfessionName;
                    }
                    Anwender anw = UserAsAnwender;
                    if (anw == null)
                    {
                        return NonProfessionName;
                    }
                    
                    _ProfessionName = anw.ProfessionName;
                }
                return _ProfessionName;
            }
        }

        /// <summary>
        /// Name, wenn User als Anwender keinen Beruf hat.
        /// </summary>
        public static readonly string NonProfessionName = ProfessionBase.NonProfessionName;
        [NonPersistent()]
        private string _ProfessionName = "";

        [NonPersistent()]
        public IProfession Profession
        {
            get
            {
                // Professions must be a List<IProfession> for this cast. The result is null when
                // no profession has this name.
                return ((List<IProfession>)ProfessionList.Professions).Find(item => item.Name == ProfessionName);
            }
        }
        #endregion

        #region IStorable Members
        /// <summary>
        /// Gibt den Wert true zurück, wenn der User gültig ist.
        /// Das ist der Fall, wenn _Person und _Anwender nicht leer sind
        /// und der _Name ausgefüllt ist.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (Person == null ||
                    Anwender == null)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(Name))
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// Gibt true zurück, wenn der User noch nicht gespeichert wurde,
        /// verändert wurde oder sein Repository verändert ist.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // A user that was never saved is always dirty.
                if (UserID < 0) { return true; }
                if (_Changed) { return true; }
                else { return (_Repository == null) ? false : _Repository.IsDirty; }
            }
        }
        /// <summary>
        /// Gibt immer den Wert false zurück.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// IsDirty && IsValid
        /// </summary>
        public bool IsStorable
        {
            get
            {
                // The non-short-circuit & evaluates IsValid even when IsDirty is false.
                return IsDirty & IsValid;
            }
        }
        /// <summary>
        /// Gibt immer den Wert true zurück
        /// </summary>
        public bool Persistable
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region IWWWRepositoryProvider members
        [NonPersistent()]
        internal RepositoryUser Repository
        {
            get
            {
                if (_Repository == null)
                {
                    _Repository = new RepositoryUser(this);
                }
                return _Repository;
            }
        }

        [Persistent(), Size(SizeAttribute.Unlimited)]
        public string MetaDaten
        {
            get { return _MetaDaten; }
            set
            {
                // SetPropertyValue runs only on a real change. An assignment of the same value
                // outside loading still marks the user changed.
                if (_MetaDaten != value)
                {
                    SetPropertyValue("MetaDaten", ref _MetaDaten, value);
                }
                _Changed = !IsLoading;
            }
        }

        #region ISaveable Members
        bool ISaveable.IsDeleted => IsDeleted;

        void ISaveable.Save()
        {
            Save();
        }

        #endregion

        #region IWWWRepositoryProvider
        int IWWWRepositoryProvider.Oid
        {
            get
            {
                return Oid;
            }
            set
            {
                Oid = value;
            }
        }
        #endregion


        #endregion
    }

    /// <summary>
    /// Spezielles Repository für Repository-Informationen des Users
    /// </summary>
    internal class RepositoryUser : CYRIVORepository
    {
        private XMLConfigurationUser _OptionUserConfig = null;

        internal RepositoryUser(User user) : base(user)
        {
        }

        internal XMLConfigurationUser OptionUserConfiguration
        {
            get
            {
                if (_OptionUserConfig == null)
                {
                    _OptionUserConfig = new XMLConfigurationUser(this, Configuration);
                }
                return _OptionUserConfig;
            }
        }

    }

    /// <summary>
    /// Konfigurations-Repository für den User
    /// </summary>
    internal sealed class XMLConfigurationUser
    {
        private fso.xml.XMLConfiguration _Configuration;
        private CYRIVORepository _Repository;

        internal XMLConfigurationUser(CYRIVORepository repository, fso.xml.XMLConfiguration configuration)
        {
            _Configuration = configuration;
            _Repository = repository;
        }

        internal string[] GetSettingValues(string configSection, string configSetting, string[] defaultValues)
        {
            // Values are joined with '|'. For example, {"a","b"} is stored as "a|b". An element
            // that contains '|' comes back as several elements.
            string defstring = (defaultValues == null || defaultValues.Length == 0) ? "" : string.Join("|", defaultValues);
            string setval = _Configuration.GetSetting(configSection, configSetting, defstring);
            return setval.Split('|');
        }

        internal void SetSettingValues(string configSection, string configSetting, string[] values)
        {
            // When Numeric.Equality reports the stored and new values equal, nothing is written or
            // saved.
            if (Numeric.Equality<string>(GetSettingValues(configSection, configSetting, null), values)) { return; }
            // A single null or empty element clears the whole setting. For example, {"a",""}
            // stores null.
            string setval = (values == null || values.Length == 0 || pIsNullOrEmptyValue(values)) ? null : string.Join("|", values);
            // After writing, the owning User is saved straight away through its own session.
            _Configuration.SetSetting(configSection, configSetting, setval);

            //Damit der Konfigurator weiß, dass etwas gespeichert werden muss
            _Repository.SetItemChanged(configSection, configSetting);
            ((User)_Repository.Owner).Session.Save(_Repository.Owner);
        }

        private bool pIsNullOrEmptyValue(string[] values)
        {
            foreach (string s in values)
            {
                if (string.IsNullOrEmpty(s)) { return true; }
            }
            return false;
        }
    }

    /// <summary>
    /// Wandelt Werte beim Speichern in ihren SHA256-Hash um.
    /// </summary>
    internal class SHA256 : DevExpress.Xpo.Metadata.ValueConverter
    {
        private System.Security.Cryptography.HashAlgorithm _HashObject;

        public SHA256()
        {
            // Each instance owns its hash object. HashAlgorithm instances must not be used by
            // several threads at once.
            _HashObject = new System.Security.Cryptography.SHA256Managed();
        }

        public override object ConvertToStorageType(object value)
        {
            return GetHashString(cyrivo.helper.String.IfNull(value));
        }

        /// <summary>
        /// Returns the hash of the passed string
        /// </summary>
        public string GetHashString(string value)
        {
            // The string is hashed as UTF-16LE, so "ab" gives the bytes 61 00 62 00. Latin-1 maps
            // each of the 32 hash bytes to one character, giving 32 characters within Size(64).
            var bytes = System.Text.Encoding.Unicode.GetBytes(value);
            return System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(_HashObject.ComputeHash(bytes));
        }

        public override object ConvertFromStorageType(object value)
        {
            // An empty stored value is read back as the hash of an empty string, matching
            // IsPasswordCorrect.
            if (cyrivo.helper.String.IfNull(value) == "")
            {
                return GetHashString("");
            }
            return value;
        }

        public override System.Type StorageType
        {
            get { return typeof(string); }
        }
    }
}
