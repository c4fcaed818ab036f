/*
 * A documentation item stored with a foreign key to its Behandlung, which it also hands to the
 * base class as its Parent.
 */
using DevExpress.Xpo;

namespace cyrivo.app.core
{
    public class Dokumentation : BefundItemBase
    {
        // CTORS
        //
        protected Dokumentation(Session session) : base(session) { }

        [Association, Persistent("FK_Behandlung")]
        protected Behandlung Behandlung
        {
            get { return GetParent<Behandlung>(); }
            set { SetParent<Behandlung>(value); }
        }

        protected override BefundungBase Parent
        {
            get { return Behandlung; }
        }
    }
}
