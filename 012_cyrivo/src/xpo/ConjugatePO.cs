/*
 * Keeps a set of linked properties, unique by Name, that are told to invalidate themselves
 * together.
 */
using System.Collections.Generic;

namespace cyrivo.xpo
{
    class ConjugatePO : List<IConjugable>
    {
        public void InValidateConjugatedPO()
        {
            ForEach(item => item.InValidate());
        }
        /// <summary>
        /// Scans every item without stopping early; matching is by Name only, so two different
        /// objects with the same name count as one.
        /// </summary>
        public bool Contains(string name)
        {
            bool myReturn = false;
            ForEach(item=>
                {
                    if (item.Name == name)
                    {
                        myReturn = true;
                    };
                });
            return myReturn;
        }
        /// <summary>
        /// Any argument that is not IConjugable is ignored, and so is a property whose name is
        /// already present.
        /// </summary>
        public void Conjugate(object arg)
        {
            IConjugable po = arg as IConjugable;
            if (po == null)
            {
                return;
            }
            if (Contains(po.Name))
            {
                return;
            }
            Add(po);
        }
        public void Disjugate(object arg)
        {
            IConjugable po = arg as IConjugable;
            if (po == null)
            {
                return;
            }
            if (!Contains(po.Name))
            {
                return;
            }
            // The name check only gates this call; the removal itself uses the list's equality on
            // the object.
            Remove(po);
        }

    }
}
