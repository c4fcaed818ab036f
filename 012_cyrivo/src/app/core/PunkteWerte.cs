/*
 * String property type that keys AssessmentItem's stored scale text.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class PunkteWerte : PropertyBaseString
    {
        protected PunkteWerte(){}
    }
}
