/*
 * Mandant is a sealed persistent object that links one Person to the Praxis records it owns. It is
 * created either from a session or directly from a Person. CreateNewPraxis turns start-up
 * arguments into a new Praxis with its name, seat, street and postal place. It then adds the
 * Praxis to this Mandant and saves.
 */
using DevExpress.Xpo;

using cyrivo.xpo;
using cyrivo.security;

namespace  cyrivo.app.core
{
 
    #region // Class::Mandant

    public sealed class Mandant : CYRIVOObject
    {
        #region // Konstruktion

        internal Mandant(DevExpress.Xpo.Session session) : base(session)
        {
            pAddValidation();
        }

        /// <summary>
        /// Chaining to the session constructor runs the validation setup first. The undo setup runs
        /// next, and the Person is assigned last so the undo stack records it.
        /// </summary>
        internal Mandant(Person person) : this(person.Session)
        {
            // Made without the Factory, so the undo stack that takes the values is set up here.
            AfterFactoryConstruction();
            Person = person;
        }

        private void pAddValidation()
        {
        }
        #endregion

        #region // Zuweisungen

        #region // Multi:Single
        [Association, Persistent("FK_Person")]
        public Person Person
        { 
            get { return GetParent<Person>(); }
            set { SetParent<Person>(value); }
        }
        #endregion

        #region // Single:Multi
        [Association(typeof(Praxis))]
        internal CYRIVOCollection Coll_Praxis
        {
            get
            {
                return GetChildren(typeof(Praxis));
            }
        }
        #endregion

        #endregion  
 
        #region // Business-Logic

        internal Praxis CreateNewPraxis(IStartUpArg arg)
        {
            Praxis praxis = Factory.XPO.NewEO<Praxis>(Session);
            // Trim is called on each value read from arg, so arg must carry both the name and the
            // seat. A missing value would make Trim throw.
            praxis.OrganisationName = arg.Praxis.GetValue<string>(typeof(OrganisationName).Name).Trim();
            praxis.OrganisationSitz = arg.Praxis.GetValue<string>(typeof(OrganisationSitz).Name).Trim();

            Adresse adresse = praxis.AdressProvider.GetNewAdresse(typeof(Anschrift).Name);
            adresse.Strasse = arg.PraxisAdresse.GetValue<string>(typeof(Strasse).Name).Trim();
            Post tmpPost = (Post)arg.PraxisAdresse.GetParent(typeof(Post).Name);
            // The Post taken from arg is used only as a source of values. Post.Fetch reuses a
            // stored Post that matches the country, PLZ and place, or creates one in this session.
            // It returns null if any of the three values is empty.
            adresse.Post = Post.Fetch(tmpPost.ISOA3, tmpPost.PLZ, tmpPost.PostOrtName, Session);

            // The praxis is added to this Mandant before Save because Praxis.OnValidating requires
            // a non-null Mandant.
            Coll_Praxis.Add(praxis);
            Save();
            return praxis;
        }
        #endregion
    }

    #endregion
}
