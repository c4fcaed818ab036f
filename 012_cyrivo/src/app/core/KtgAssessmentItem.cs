/*
 * Property type for an item's kind name that requires a non-empty value.
 */
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class KtgAssessmentItem : PropertyBaseString
    {
        protected KtgAssessmentItem()
        {
            AddValidation("ValidationStringNotEmpty").ErrorText = "Der Typ des Items muß angegeben werden!";
        }
    }
}
