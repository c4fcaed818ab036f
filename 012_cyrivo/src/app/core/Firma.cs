/*
 * Firma and Verein are two Organisation subtypes that add no fields, links or rules of their own.
 * ParentTable mapping keeps their rows in the Organisation table. Each constructor calls an empty
 * pAddValidation, so they validate exactly like a plain Organisation.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using cyrivo.fso;
using cyrivo.xpo;

using cyrivo.helper;

namespace  cyrivo.app.core
{
    #region // Class::Firma

    [MapInheritance(MapInheritanceType.ParentTable)]
    public class Firma : Organisation
    {
        #region // Konstruktion

        protected Firma(Session session) : base(session)
        {
            pAddValidation();
        }

        private void pAddValidation()
        {
        }
        #endregion

        #region // Zuweisungen
        #endregion
    }
    #endregion

    #region // Class::Verein

    [MapInheritance(MapInheritanceType.ParentTable)]
    public class Verein : Organisation
    {
        #region // Konstruktion

        protected Verein(Session session) : base(session)
        {
            pAddValidation();
        }

        private void pAddValidation()
        {
        }
        #endregion

        #region // Zuweisungen
        #endregion
    }
    #endregion
}
