// Stand-in for DevExpress (not served by any registry): events of a storage about its appointments and resources.
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.XtraScheduler
{
    public delegate void PersistentObjectCancelEventHandler(object sender, PersistentObjectCancelEventArgs e);

    public delegate void PersistentObjectsEventHandler(object sender, PersistentObjectsEventArgs e);

    public delegate void PersistentObjectEventHandler(object sender, PersistentObjectEventArgs e);

    /// <summary>The appointment or resource that was inserted, changed or deleted.</summary>
    public class PersistentObjectEventArgs : EventArgs
    {
        public PersistentObjectEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; }
    }

    /// <summary>An appointment or resource about to be inserted, changed or deleted; Cancel stops it.</summary>
    public class PersistentObjectCancelEventArgs : CancelEventArgs
    {
        public PersistentObjectCancelEventArgs(object obj)
        {
            Object = obj;
        }

        public object Object { get; }
    }

    /// <summary>The appointments or resources that were inserted, changed or deleted.</summary>
    public class PersistentObjectsEventArgs : EventArgs
    {
        public PersistentObjectsEventArgs(IList objects)
        {
            Objects = objects;
        }

        public IList Objects { get; }
    }
}
