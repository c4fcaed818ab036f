/*
 * Public, constructible subclass of BLNDA that adds no rules of its own.
 */
using cyrivo.fso.common;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class BLND : BLNDA
    {
        public BLND()
        {

        }
    }
}
