/*
 * Checks and updates the child collections of one CYRIVOObject by member name. Each query looks
 * the collections up again on the parent, so the list holds only names and never caches collection
 * objects. Validity and dirtiness stop at the first collection that decides the answer, and an
 * empty list counts as valid and clean.
 */
using DevExpress.Xpo;
using System.Collections.Generic;

namespace cyrivo.xpo
{
    /// <summary>
    /// Holds the member names of child collections on the parent; each name must resolve through
    /// GetMemberValue to a CYRIVOCollection, or the casts below throw.
    /// </summary>
    class CYRIVOChildren : List<string>
    {
        /// <summary>
        /// Owner whose members the stored names refer to; set once by the constructor.
        /// </summary>
        CYRIVOObject _Parent;
        public CYRIVOChildren(CYRIVOObject parent)
        {
            _Parent = parent;
        }
        public bool IsValid
        {
            get
            {
                foreach(string item in this)
                {
                    CYRIVOCollection value = (CYRIVOCollection)_Parent.GetMemberValue(item);
                    if(!value.IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        public bool IsDirty
        {
            get
            {
                foreach (string item in this)
                {
                    CYRIVOCollection value = (CYRIVOCollection)_Parent.GetMemberValue(item);
                    if (value.IsDirty)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Sets Persistable on every CYRIVOObject item of the collections that report IsLoaded;
        /// collections that are not loaded are skipped, so their items keep their current flag.
        /// </summary>
        public void SetPersistable(bool persistable)
        {
            foreach (string item in this)
            {
                CYRIVOCollection value = (CYRIVOCollection)_Parent.GetMemberValue(item);
                if(value.IsLoaded)
                {
                    foreach(object child in value)
                    {
                        // Items that are not CYRIVOObject instances are skipped.
                        if(child is CYRIVOObject)
                        {
                            ((CYRIVOObject)child).Persistable = persistable;
                        }
                    }
                }
            }
        }
    }
}
