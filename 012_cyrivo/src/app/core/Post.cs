/*
 * Post models a postal place: a country code, a PLZ and a place name, with addresses attached
 * through an aggregated association. Setting ISOA3 rebuilds the PLZ validation from PostHelper's
 * rules for that country. Fetch either finds an existing Post by all three values or creates a new
 * one in the given session. NewPost is a non-persistable variant that asks PostHelper whether a
 * filled, valid entry is new. Small property classes attach minimum-length rules to PostOrtName,
 * ISOA3 and StaatName.
 */
using DevExpress.Xpo;

using cyrivo.helper;

using cyrivo.xpo;
using cyrivo.fso;

using cyrivo.app.local;

using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;

namespace  cyrivo.app.core
{
    #region // Class::Post

    /// <summary>
    /// With DeferredDeletion switched off, deleting a Post removes its row directly instead of
    /// marking it as deleted.
    /// </summary>
    [DeferredDeletion(false)]
    public class Post : CYRIVOObject
    {
        #region // Konstruktion
        protected Post(Session session) : base(session)
        {
            pAddValidation();
        }
        #endregion

        #region // Zuweisungen
        #region // Single:Values
        [Size(3)]
        public string ISOA3
        { 
            get { return GetValue<string>(typeof(ISOA3).Name); }
            set 
            { 
                // Returning early skips the rebuild of the PLZ rules when the country code has not
                // changed.
                if(ISOA3 == value)
                    return;

                SetValue<ISOA3>(value);

                // A country with alphanumeric PLZs drops the numeric-only rule. Any other country
                // gets the rule.
                if (PostHelper.GetPLZIsAlfaNumeric(value))
                    RemoveValidation(typeof(PLZ).Name, "ValidationStringNumeric");
                else AddValidation(typeof(PLZ).Name, "ValidationStringNumeric");

                // The maximum PLZ length is always set from the country. The minimum is set to the
                // same value only when the country's PLZ length is fixed. For example, a fixed
                // length of 4 means exactly 4 characters; if the length is not fixed, 4 is only an
                // upper limit.
                int plzLength = PostHelper.GetPLZLengthByISOA3(value);
                AddValidation(typeof(PLZ).Name, "ValidationStringMax", plzLength);

                if (PostHelper.GetPLZIsConst(value))
                    AddValidation(typeof(PLZ).Name, "ValidationStringMin", plzLength);
                else RemoveValidation(typeof(PLZ).Name, "ValidationStringMin");
            }
        }

        [Size(10)]
        public string PLZ
        { 
            get { return GetValue<string>(typeof(PLZ).Name); }
            set {SetValue<PLZ>(value);}
        }

        [Size(60)]
        public string PostOrtName
        { 
            get { return GetValue<string>(typeof(PostOrtName).Name); }
            set { SetValue<PostOrtName>(value); }
        }

        /// <summary>
        /// Joins the PLZ and the place with one space. For example, "1010" and "Wien" give "1010
        /// Wien".
        /// </summary>
        [NonPersistent]
        public string FullPLZ
        {
            get { return PLZ + " " + PostOrtName; }
        }

        #endregion

        #region // Single:Multi

        [Association(typeof(Adresse)), Aggregated]
        public CYRIVOCollection Coll_Adresse
        {
            get
            {
                return GetChildren(typeof(Adresse));
            }
        }
        #endregion

        #endregion 

        #region // Business-Logic
 
        private void pAddValidation()
        {
            // The paired rules on both fields mean a PLZ and a place must either both be filled or
            // both be empty.
            AddValidation(typeof(PLZ).Name, "ValidationStringAllesOderNichts", Property(typeof(PostOrtName).Name)).ErrorText = "Wenn eine PLZ angegeben wird, muss auch ein Ort angegeben werden, und umgekehrt.";
            AddValidation(typeof(PostOrtName).Name, "ValidationStringAllesOderNichts", Property(typeof(PLZ).Name)).ErrorText = "Wenn eine PLZ angegeben wird, muss auch ein Ort angegeben werden, und umgekehrt.";
        }

        public override bool IsEmpty
        {
            get
            {
                // Emptiness depends on PLZ alone, so a Post that has only a place name still
                // counts as empty.
                return String.IfNull(PLZ).Trim() == "";
            }
        }

        public static Post Fetch(string isoA3, string plz, string postOrtName, Session session)
        {
            // Returns null instead of a partial Post if any of the three values is null or empty.
            if (string.IsNullOrEmpty(isoA3) || string.IsNullOrEmpty(plz) || string.IsNullOrEmpty(postOrtName))
                return null;

            // A stored Post matches only if all three fields are equal.
            CriteriaOperator crit = GroupOperator.Combine(GroupOperatorType.And, new BinaryOperator("ISOA3", isoA3), new BinaryOperator("PLZ", plz), new BinaryOperator("PostOrtName", postOrtName));
            Post newPost = Factory.XPO.FindObject<Post>(session, crit);
            if (newPost != null)
                return newPost;

            // Fetch does not save the new Post; saving is left to the caller's session.
            newPost = Factory.XPO.NewEO<Post>(session);

            // ISOA3 is set first so its setter installs the PLZ rules before the PLZ value is
            // assigned.
            newPost.ISOA3 = isoA3;
            newPost.PLZ = plz;
            newPost.PostOrtName = postOrtName;
            return newPost;
        }
        #endregion
    }
    #endregion

    #region // Class::NewPost

    public class NewPost : Post
    {
        #region // Konstruktion
        protected NewPost(Session session) : base(session)
        {
            Persistable = false;
        }
        #endregion

        #region // Zuweisungen
        #region // Single:Values
        #endregion
        #region // Single:Multi
        #endregion
        #endregion 

        #region // Business-Logic

        public bool IsNew
        {
            get
            {
                // Empty or invalid entries are never reported as new. Only a filled, valid entry
                // is passed to PostHelper.GetPLZIsNew.
                if (IsEmpty || !IsValid)
                    return false;
                return PostHelper.GetPLZIsNew(ISOA3, PLZ, PostOrtName);
            }
        }
        #endregion
    }
    #endregion

    #region // PropertyClass::PostOrtName

    public class PostOrtName : PropertyBaseString
    {
        protected PostOrtName()
        { 
            AddValidation("ValidationStringMin", 1);
        }
    }
    #endregion

    #region // PropertyClass::PLZ

    public class PLZ : PropertyBaseString
    {
        protected PLZ()
        { 
        }
    }
    #endregion

    #region // PropertyClass::ISOA3

    public class ISOA3 : PropertyBaseString
    {
        protected ISOA3()
        { 
            // The country code must have at least three characters.
            AddValidation("ValidationStringMin", 3);
        }
    }
    #endregion
    #region // PropertyClass::StaatName

    public class StaatName : PropertyBaseString
    {
        protected StaatName()
        {
            // The country name must have at least two characters.
            AddValidation("ValidationStringMin", 2);
        }
    }
    #endregion
}
