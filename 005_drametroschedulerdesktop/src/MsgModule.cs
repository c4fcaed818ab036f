/*
 * Abstract message base that stores the Control passed at construction and returns it from the
 * overridden read-only Signation property.
 */
using drametro.helper;
using System.Windows.Forms;

namespace drametro.scheduler.desktop
{
    internal abstract class MsgModule : MsgBase
    {
        readonly Control _Signation;
        public MsgModule(object sender, Control signation)
          : base(sender)
        {
            _Signation = signation;
        }

        public override object Signation
        {
            get { return _Signation; }
        }
    }
}
