/*
 * Boolean property type that keys the stored value of Assessment.Offered.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class Offered : PropertyBaseBool
    {
        protected Offered() {}
    }
}
