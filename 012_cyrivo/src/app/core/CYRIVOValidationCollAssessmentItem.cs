/*
 * Fails an assessment whose item list is empty or whose Order values are not exactly 0 to n-1,
 * setting ErrorText and InValid severity.
 */
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.app.core
{
    internal class CYRIVOValidationCollAssessmentItem : CYRIVOValidationBase
    {
        public CYRIVOValidationCollAssessmentItem(CYRIVOObject validable) : base(validable){}


        public override bool Validate()
        {
            CYRIVOCollection myAssmItemColl = ((Assessment) Validable).Coll_AssessmentItem;
            var result = myAssmItemColl.Count > 0;
            if (!result) ErrorText = "Die Itemliste ist leer!";

            if (result)
            {
                result = pValidateOrderedColl(myAssmItemColl);
                if (!result) ErrorText = "Die Ordinalnummern der AssessmentItems sind inkonsistent!";
            }

            if (!result) Severity = ValidationSeverity.InValid;
            return result;
        }

        private bool pValidateOrderedColl(CYRIVOCollection myAssmItemColl)
        {
            // For each i from 0 to n-1, some item must have Order i; with n items this means the
            // orders are a permutation of 0..n-1. So 0,2,1 passes, while 0,0,1 fails on the
            // missing 2.
            for (int i = 0; i < myAssmItemColl.Count; i++)
            {
                for (int j = 0; j < myAssmItemColl.Count; j++)
                {
                    if (((AssessmentItem) myAssmItemColl[j]).Order == i) break;
                    if (j == myAssmItemColl.Count - 1)
                        return false; // index i fehlt
                }
            }
            return true;
        }
    }
}
