/*
 * Bindable list of permission rows for one therapist, with one row per other therapist holding
 * that therapist's user Guid and last name, so a grid can edit who may read or write the given
 * therapist's data. Save and Undo are passed on to every row. IsChanged is true when any row
 * differs from its loaded state.
 */
using System.ComponentModel;

namespace drametro.scheduler.desktop
{
    internal class LCPermissionMatrix : BindingList<LCPermissionMatrixItem>
    {
        private LCPermissionMatrix()
            : base()
        {
        }

        /// <summary>
        /// A null therapist gives an empty list; the therapist itself is left out by comparing
        /// Oids.
        /// </summary>
        public LCPermissionMatrix(LCTherapist therapist)
        {
            if (therapist == null)
                return;

            foreach (LCTherapist tmp in LCDBMinister.LCResources.LCTherapists)
            {
                if (tmp.Oid != therapist.Oid)
                {
                    this.Add(new LCPermissionMatrixItem(therapist, tmp.UserGuid, tmp.LastName));
                }
            }
        }

        LCPermissionMatrix Empty
        {
            get
            {
                return new LCPermissionMatrix();
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.Count == 0;
            }
        }

        public bool IsChanged
        {
            get
            {
                // Stops at the first changed row; an empty list reports no change.
                foreach (LCPermissionMatrixItem item in this)
                {
                    if (item.IsChanged)
                        return true;
                }
                return false;
            }
        }

        public void Save()
        {
            foreach (LCPermissionMatrixItem item in this)
            {
                item.Save();
            }
        }
        public void Undo()
        {
            foreach (LCPermissionMatrixItem item in this)
            {
                item.Undo();
            }
        }    }
}
