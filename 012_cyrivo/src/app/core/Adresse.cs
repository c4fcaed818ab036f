/*
 * Models a postal address owned by a Person or an Organisation. It holds a category name, street,
 * province, remark and a linked Post record. AdressProvider creates addresses inside an owner's
 * collection and sets the transient Owner. OnSaving later uses that Owner to fill the Person or
 * Organisation link of a new, non-empty address. FullAdresse and IsEmpty both combine the street
 * with the linked Post.
 */
using System.Linq;
using System.Text;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using cyrivo.helper;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    [DeferredDeletion(false)]
    public class Adresse : CYRIVOObject
    {
        private CYRIVOObject _Owner;
        
        protected Adresse(Session session)
            : base(session)
        { }

        #region Properties

        [Size(50)]
        public string KtgAdresse
        {
            get { return GetValue<string>("KtgAdresse"); }
            set { SetValue<KtgAdresse>(value); }
        }

        [Size(150)]
        public string Strasse
        {
            get { return GetValue<string>("Strasse"); }
            set { SetValue<Strasse>(value); }
        }

        [Size(150)]
        public string Provinz
        {
            get { return GetValue<string>("Provinz"); }
            set { SetValue<Provinz>(value); }
        }

        [Size(255)]
        public string Anmerkung
        {
            get { return GetValue<string>("Anmerkung"); }
            set { SetValue<Anmerkung>(value); }
        }
        
        [NonPersistent]
        public IKtgAdresse AdressKtg
        {
            // A null or empty category name returns null without searching. Any other name is
            // looked up by exact Name in KtgAdresseList.KtgAdresses on every read.
            get 
            {
                var ktgName = KtgAdresse;
                  if (string.IsNullOrEmpty(ktgName))
                      return null;
                return pFindKtgAdresse(ktgName); 
            }
            set { KtgAdresse = String.IfNull(value); }
        }

        private IKtgAdresse pFindKtgAdresse(string ktgAdresse)
        {
            return KtgAdresseList.KtgAdresses.Find(item => item.Name == ktgAdresse);
        }

        /// <summary>
        /// Appends Post.FullPLZ to the street and inserts ", " at the street's end only when both
        /// are non-empty. For "Gasse 5" and "1234 Ort" this gives "Gasse 5, 1234 Ort"; if either
        /// part is missing, the other stands alone.
        /// </summary>
        public string FullAdresse
        {
            get
            {
                var str = Strasse;
                var plz = Post == null ? null : Post.FullPLZ;
                var sb = new StringBuilder(str);
                sb.Append(plz);
                if (!(string.IsNullOrEmpty(str) || string.IsNullOrEmpty(plz)))
                    sb.Insert(str.Length, ", ");
                return sb.ToString();
            }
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
        
        [Association, Persistent("FK_Post")]
        public Post Post
        {
            get { return GetParent<Post>(); }
            set { SetParent(value); }
        }

        /// <summary>
        /// A non-blank street makes the address non-empty. With a blank street, a missing Post
        /// counts as empty, and otherwise Post.IsEmpty decides.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                if (String.IfNull(Strasse).Trim() == "")
                {
                    if (Post == null)
                        return true;
                    return Post.IsEmpty;
                }
                return false;
            }
        }

        /// <summary>
        /// Not persisted, so it is only set on instances created in memory, such as those from
        /// AdressProvider.GetNewAdresse.
        /// </summary>
        [NonPersistent]
        public CYRIVOObject Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }
        #endregion

        #region Persistence
        /// <summary>
        /// Only new, non-empty addresses are checked. They need an Owner, and if no parent link is
        /// set yet, the owner's type picks Person or Organisation; any other owner type aborts the
        /// save.
        /// </summary>
        protected override void OnSaving()
        {
            if (IsNew && !IsEmpty)
            {
                if (_Owner == null)
                    throw new CYRIVOObjectException("Lose Adressen nicht erlaubt!");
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
            return FullAdresse;
        }
        #endregion
    }

    
    public class KtgAdresse : PropertyBaseStringNotEmpty
    {}
    
    public class Strasse : PropertyBaseString
    {
        protected Strasse()
        {
            AddValidation("ValidationStringMin", 1);
        }
    }
    
    public class Provinz : PropertyBaseString
    {
        protected Provinz()
        {
            AddValidation("ValidationStringMin", 1);
        }
    }

    public class AdressProvider : CYRIVOCollection
    {
        #region Constructor
        internal AdressProvider(Session session, CYRIVOObject theOwner, XPMemberInfo refProperty)
            : base(session, theOwner, refProperty)
        { }

        #endregion

        #region Functions

        /// <summary>
        /// Returns the first address whose category equals the name exactly (case-sensitive). A new
        /// one is created only when none matches.
        /// </summary>
        public Adresse GetAdresseOrNew(string ktgAdresse)
        {
            foreach (Adresse eoAdresse in this)
                if (eoAdresse.KtgAdresse.Equals(ktgAdresse))
                    return eoAdresse;
            return GetNewAdresse(ktgAdresse);
        }

        public Adresse GetNewAdresse(string ktgAdresse)
        {
            // Creates the address in the parent's session and makes the parent its Owner so
            // OnSaving can link it. It then adds the address here and attaches a fresh Post whose
            // ISOA3 is set to "AUT".
            var adresse = Factory.XPO.NewEO<Adresse>(Parent.Session);
            adresse.KtgAdresse = ktgAdresse;
            adresse.Owner = Parent;
            Add(adresse);
            adresse.Post = Factory.XPO.NewEO<Post>(Parent.Session);
            adresse.Post.ISOA3 = "AUT";
            return adresse;
        }
        #endregion
    }
}
