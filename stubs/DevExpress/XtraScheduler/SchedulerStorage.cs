// Stand-in for DevExpress (not served by any registry): the storage of a scheduler: appointments and resources with
// the events about their changes.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraScheduler.Internal.Implementations;

namespace DevExpress.XtraScheduler
{
    public class SchedulerStorage : Component, ISchedulerStorage, ISupportInitialize
    {
        public SchedulerStorage()
        {
            Appointments = new AppointmentStorage(this);
            Resources = new ResourceStorage(this);
        }

        public SchedulerStorage(IContainer container) : this()
        {
            container?.Add(this);
        }

        public AppointmentStorage Appointments { get; }

        public ResourceStorage Resources { get; }

        IResourceStorageBase ISchedulerStorageBase.Resources => Resources;

        public bool EnableReminders { get; set; } = true;

        public Appointment CreateAppointment(AppointmentType type) => new AppointmentInstance(type);

        public AppointmentBaseCollection GetAppointments(DateTime start, DateTime end)
        {
            var result = new AppointmentBaseCollection();
            foreach (Appointment a in Appointments.GetAppointments(start, end)) result.Add(a);
            return result;
        }

        public AppointmentBaseCollection GetAppointments(TimeInterval interval) => GetAppointments(interval.Start, interval.End);

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, so each setting and each data change
        /// takes effect at once. DevExpress instead holds back the storage's initialization work,
        /// such as binding to its data sources, until EndInit.
        /// </summary>
        public void BeginInit() { }

        public void EndInit() { }

        internal PersistentObjectCancelEventHandler pAppointmentInserting, pAppointmentChanging, pAppointmentDeleting;
        internal PersistentObjectsEventHandler pAppointmentsInserted, pAppointmentsChanged, pAppointmentsDeleted;
        internal PersistentObjectsEventHandler pResourcesInserted, pResourcesChanged, pResourcesDeleted;

        public event PersistentObjectCancelEventHandler AppointmentInserting { add { pAppointmentInserting += value; } remove { pAppointmentInserting -= value; } }
        public event PersistentObjectCancelEventHandler AppointmentChanging { add { pAppointmentChanging += value; } remove { pAppointmentChanging -= value; } }
        public event PersistentObjectCancelEventHandler AppointmentDeleting { add { pAppointmentDeleting += value; } remove { pAppointmentDeleting -= value; } }
        public event PersistentObjectsEventHandler AppointmentsInserted { add { pAppointmentsInserted += value; } remove { pAppointmentsInserted -= value; } }
        public event PersistentObjectsEventHandler AppointmentsChanged { add { pAppointmentsChanged += value; } remove { pAppointmentsChanged -= value; } }
        public event PersistentObjectsEventHandler AppointmentsDeleted { add { pAppointmentsDeleted += value; } remove { pAppointmentsDeleted -= value; } }
        public event PersistentObjectsEventHandler ResourcesInserted { add { pResourcesInserted += value; } remove { pResourcesInserted -= value; } }
        public event PersistentObjectsEventHandler ResourcesChanged { add { pResourcesChanged += value; } remove { pResourcesChanged -= value; } }
        public event PersistentObjectsEventHandler ResourcesDeleted { add { pResourcesDeleted += value; } remove { pResourcesDeleted -= value; } }

        /// <summary>Raised after the resources were (re)loaded from their data source.</summary>
        public event EventHandler ResourceCollectionLoaded;

        /// <summary>Anything shown changed: the controls showing this storage draw again.</summary>
        internal event EventHandler DataChanged;

        internal bool pRaiseCancel(PersistentObjectCancelEventHandler handler, object obj)
        {
            var e = new PersistentObjectCancelEventArgs(obj);
            handler?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void pRaiseObjects(PersistentObjectsEventHandler handler, params object[] objects)
        {
            handler?.Invoke(this, new PersistentObjectsEventArgs(objects.ToList()));
            pRaiseDataChanged();
        }

        internal void pRaiseResourceCollectionLoaded()
        {
            ResourceCollectionLoaded?.Invoke(this, EventArgs.Empty);
            pRaiseDataChanged();
        }

        internal void pRaiseDataChanged() => DataChanged?.Invoke(this, EventArgs.Empty);
    }
}
