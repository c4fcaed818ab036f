// Stand-in for DevExpress (not served by any registry): a list of appointments of a storage.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraScheduler
{
    public class AppointmentBaseCollection : Collection<Appointment>
    {
        /// <summary>Raised with this collection as sender after an appointment was added or removed.</summary>
        public event CollectionChangedEventHandler<Appointment> CollectionChanged;

        /// <summary>The first appointment the predicate accepts; null if none does.</summary>
        public Appointment Find(Predicate<Appointment> match)
        {
            return this.FirstOrDefault(a => match(a));
        }

        protected override void InsertItem(int index, Appointment item)
        {
            base.InsertItem(index, item);
            CollectionChanged?.Invoke(this, new CollectionChangedEventArgs<Appointment>(CollectionChangedAction.Add, item));
        }

        protected override void RemoveItem(int index)
        {
            Appointment item = this[index];
            base.RemoveItem(index);
            CollectionChanged?.Invoke(this, new CollectionChangedEventArgs<Appointment>(CollectionChangedAction.Remove, item));
        }

        protected override void ClearItems()
        {
            Appointment[] items = this.ToArray();
            base.ClearItems();
            foreach (Appointment item in items)
                CollectionChanged?.Invoke(this, new CollectionChangedEventArgs<Appointment>(CollectionChangedAction.Remove, item));
        }
    }
}
