/*
 * Binding list of resource entries with a linear lookup by the id of the object each entry refers
 * to, and a fixed display member for list controls.
 */
using System.ComponentModel;

namespace drametro.scheduler.desktop
{
    sealed class LCResourceList : BindingList<LCResource>
    {
        internal LCResourceList()
        {
        }

        public LCResource ItemByResourceObjId(int resourceObjId)
        {
            foreach (LCResource aLCResource in this)
            {
                if (aLCResource.FK_LCResourceObj == resourceObjId)
                    return aLCResource;
            }
            return null;
        }

        /// <summary>
        /// Names the property that bound controls show.
        /// </summary>
        public string DisplayMember
        {
            get
            {
                return "Name";
            }
        }
    }
}
