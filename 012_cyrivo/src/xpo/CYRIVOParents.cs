/*
 * Checks the parent objects of one CYRIVOObject by relation name, resolving each name through the
 * child's GetParent on every query. A name that resolves to null, such as an unset reference, is
 * skipped, so it makes the structure neither invalid nor dirty. Both checks stop at the first
 * parent that decides the answer, and an empty list reports valid and clean.
 */
using DevExpress.Xpo;
using System.Collections.Generic;

namespace cyrivo.xpo
{
    class CYRIVOParents : List<string>
    {
        /// <summary>
        /// The object whose parents are checked; fixed by the constructor.
        /// </summary>
        CYRIVOObject _Child;

        public CYRIVOParents(CYRIVOObject child)
        {
            _Child = child;
        }

        /// <summary>
        /// Ist die gesamte Struktur des CYRIVOObject gültig.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (string item in this)
                {
                    CYRIVOObject value = (CYRIVOObject)_Child.GetParent(item);
                    if (value != null)
                    {
                        if (!value.IsValid)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Ist das gesamte CYRIVOObject gespeichert.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                foreach (string item in this)
                {
                    CYRIVOObject value = (CYRIVOObject)_Child.GetParent(item);
                    if (value != null)
                    {
                        if (value.IsDirty)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
