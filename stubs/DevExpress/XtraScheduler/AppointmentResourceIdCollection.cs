// Stand-in for DevExpress (not served by any registry): the resource ids of a storage appointment; a change is
// reported to the appointment, which writes it to its data object.
using System;

namespace DevExpress.XtraScheduler
{
    public class AppointmentResourceIdCollection : ResourceIdCollection
    {
        readonly Action _Changed;
        bool _Silent;

        internal AppointmentResourceIdCollection(Action changed)
        {
            _Changed = changed;
        }

        /// <summary>Replaces the ids without reporting (when they are read from the data object).</summary>
        internal void Load(ResourceIdCollection ids)
        {
            _Silent = true;
            try
            {
                Clear();
                AddRange(ids);
            }
            finally { _Silent = false; }
        }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); pChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); pChanged(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); pChanged(); }
        protected override void ClearItems() { base.ClearItems(); pChanged(); }

        void pChanged()
        {
            if (!_Silent) _Changed?.Invoke();
        }
    }
}
