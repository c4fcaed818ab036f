/*
 * Praxis is an Organisation stored in the parent table, owned by a Mandant and parent of Anwender
 * records. On top of the Organisation rules, its validation requires a Mandant and a non-empty
 * Anschrift. Inhaber returns the owning Mandant's Person.
 */
using DevExpress.Xpo;

using cyrivo.xpo;

using cyrivo.helper;

namespace  cyrivo.app.core
{

    #region // Class::Praxis
    #region // Konstruktion

    [MapInheritance(MapInheritanceType.ParentTable)]
    public class Praxis : Organisation
    {
        #region // Konstruktion

        protected Praxis(Session session) : base(session)
        {
            pAddValidation();
        }

        private void pAddValidation()
        {
        }
        #endregion

        #region // Zuweisungen

        #region // Multi:Single

        [Association, Persistent("FK_Mandant")]
        public Mandant Mandant
        {
            get { return GetParent<Mandant>(); }
            set { SetParent<Mandant>(value); }
        }

        #endregion

        #region // Single:Multi
        [Association(typeof(Anwender))]
        public CYRIVOCollection Coll_Anwender
        {
            get
            {
                return GetChildren(typeof(Anwender));
            }
        }
        #endregion 

        #endregion
        #endregion
        #region // Business-Logic

        protected override bool OnValidating(CYRIVOValidationList validationList)
        {
            // Mandant.CreateNewPraxis adds the praxis to its Mandant before saving, which
            // satisfies this rule.
            validationList.AddCYRIVOValidation(new CYRIVOValidationParentIsNotNull(this, "Mandant"));
            // Checks the inherited Anschrift, the address of kind "Anschrift", with an IsNotEmpty
            // validation.
            validationList.AddCYRIVOValidation(new CYRIVOValidationIsNotEmpty(Anschrift));
            return base.OnValidating(validationList);
        }

        public Person Inhaber
        {
            // Inhaber reads Mandant directly, so it throws if no Mandant is set.
            get { return Mandant.Person; }
        }

        #endregion
    }

    #endregion
}
