/*
 * Integer property base that ValidationEnum checks against DVPBLND, leaving Nullable unchanged.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class BLNDA : PropertyBaseInt
    {
        protected BLNDA()
        {
            AddValidation("ValidationEnum", typeof(DVPBLND));
        }
    }
}
