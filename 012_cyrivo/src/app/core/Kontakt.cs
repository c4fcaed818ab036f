/*
 * Stores one contact entry, a category name plus a free text, for a Person or an Organisation.
 * Setting the category adds or removes an email check on the text, depending on the category's
 * prefix. OnSaving ties a new, non-empty entry to its transient Owner the same way addresses are
 * tied. KontaktProvider creates entries in a parent's collection, sets that parent as Owner, and
 * finds existing entries by category.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.helper;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    [DeferredDeletion(false)]
    public class Kontakt : CYRIVOObject
    {
        private CYRIVOObject _Owner;

        protected Kontakt(Session session)
                : base(session)
        { }

        #region Properties

        [Size(50)]
        public string KtgKontakt
        {
            get
            {
                return GetValue<string>("KtgKontakt");
            }
            // Work is done only when the value actually changes, so the validation is not added
            // again for an unchanged category. The email check is registered before storing the
            // value and comes from a case-sensitive StartsWith. For example, "Email privat" adds
            // ValidationStringEmail with Warning severity on KontaktInformation, and "Telefon"
            // removes it.
            set
            {
                if (value != KtgKontakt)
                {
                    if (String.IfNull(value).StartsWith("Email"))
                        AddValidation("KontaktInformation", typeof(ValidationStringEmail).Name).Severity = ValidationSeverity.Warning;
                    else
                        RemoveValidation("KontaktInformation", typeof(ValidationStringEmail).Name);
                    SetValue<KtgKontakt>(value);
                }
            }
        }

        [Size(150)]
        public string KontaktInformation
        {
            get { return GetValue<string>("KontaktInformation"); }
            set { SetValue<KontaktInformation>(value); }
        }

        [NonPersistent]
        public IKtgKontakt KontaktKtg
        {
            // A null or empty category returns null without a lookup.
            get
            {
                var ktgName = KtgKontakt;
                  if (string.IsNullOrEmpty(ktgName))
                      return null;
                return GetKtgKontakt(ktgName);
            }
            set { KtgKontakt = String.IfNull(value); }
        }

        /// <summary>
        /// Finds the category entry whose Name equals the given text exactly.
        /// </summary>
        public static IKtgKontakt GetKtgKontakt(string ktgKontakt)
        {
            return KtgKontaktList.KtgKontakts.Find(item => item.Name == ktgKontakt);
        }

        [Association, Persistent("FK_Person")]
        public Person Person
        {
            get { return GetParent<Person>(); }
            set { SetParent(value); }
        }

        [Association, Persistent("FK_Organisation")]
        public Organisation Organisation
        {
            get { return GetParent<Organisation>(); }
            set { SetParent(value); }
        }

        /// <summary>
        /// An entry counts as empty when its contact text is null, empty or whitespace only. Such
        /// new entries skip the owner checks in OnSaving.
        /// </summary>
        public override bool IsEmpty
        {
            get { return String.IfNull(KontaktInformation).Trim() == ""; }
        }

        [NonPersistent]
        public CYRIVOObject Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }
        #endregion

        #region Persistence
        /// <summary>
        /// New, non-empty contacts must carry an Owner. If no parent link is set yet, the owner's
        /// type selects Person or Organisation, and any other type stops the save.
        /// </summary>
        protected override void OnSaving()
        {
            if (IsNew && !IsEmpty)
            {
                if (_Owner == null)
                    throw new CYRIVOObjectException("Lose Kontakte nicht erlaubt!");
                if (Person == null & Organisation == null)
                    if (_Owner is Person)
                        Person = _Owner as Person;
                    else if (_Owner is Organisation)
                        Organisation = _Owner as Organisation;
                    else
                        throw new CYRIVOObjectException("Kein Owner festgelegt");
            }
            base.OnSaving();
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return KontaktInformation;
        }
        #endregion
    }
    public class KtgKontakt : PropertyBaseStringNotEmpty
    {}

    public class KontaktInformation : PropertyBaseString
    { }

    public class EmailSender : IKontaktCommand
    {
        #region Constructor

        public EmailSender(string email)
        {
        }

        #endregion

        #region IKontaktCommand Members
        
        public virtual void Call()
        {
        }
        #endregion
    }


    public class SMSSender : IKontaktCommand
    {
        #region Constructor

        public SMSSender(string telNr)
        {
        }

        #endregion

        #region IKontaktCommand Members
        
        public virtual void Call()
        {
        }
        #endregion
    }


    public class FaxSender : IKontaktCommand
    {
        #region Constructor

        public FaxSender(string faxNr)
        {
        }

        #endregion

        #region IKontaktCommand Members
        
        public virtual void Call()
        {
        }

        #endregion
    }

    public class KontaktProvider : CYRIVOCollection
    {
        #region Constructor
        internal KontaktProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
            : base(session, theOwner, refProperty)
        { }

        #endregion

        #region Functions

        /// <summary>
        /// Setting the category here also applies the email rule from the KtgKontakt setter.
        /// Setting Owner to the parent lets OnSaving link the entry when it is first saved.
        /// </summary>
        public Kontakt GetNewKontakt(string ktgKontakt)
        {
            var kontakt = Factory.XPO.NewEO<Kontakt>(Parent.Session);
            kontakt.KtgKontakt = ktgKontakt;
            kontakt.Owner = Parent;
            Add(kontakt);
            return kontakt;
        }

        /// <summary>
        /// True as soon as any entry's category equals the given name exactly.
        /// </summary>
        internal bool ContainsKontakt(string ktgKontakt)
        {
            foreach (Kontakt k in this)
                if (k.KtgKontakt.Equals(ktgKontakt))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns the first entry with an exactly equal category; only when none exists is a new
        /// one created and added.
        /// </summary>
        public Kontakt GetKontaktOrNew(string ktgKontakt)
        {
            foreach (Kontakt eoKontakt in this)
                if (eoKontakt.KtgKontakt.Equals(ktgKontakt))
                    return eoKontakt;
            return GetNewKontakt(ktgKontakt);
        }

        public void CallKontakt(Kontakt kontakt)
        {
            var cmd = Kontakt.GetKtgKontakt(kontakt.KtgKontakt);
        }
        #endregion
    }
}
