/*
 * Keeps one shared persistence session and, for the current owner Guid, a lazily loaded collection
 * of Task objects, and turns due reminders into periodic alerts. Setting PinBoard.Task.Owner
 * discards the previous collection. The next TaskList read rebuilds it for the new owner through
 * the shared Session. Subscribing to TaskAlert starts a 17-second timer. Each tick scans the
 * collection for reminder tasks whose date has passed and raises a single alert carrying all of
 * them, on the subscriber's synchronization context when one was captured.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using thp.t2t.xpo;
using cyrivo.helper;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public sealed class PinBoard
    {
        /// <summary>
        /// Created on the first Session read and kept afterwards; every TaskList loads through it.
        /// </summary>
        CYRIVOSession _Session;
        TaskList _TaskList;
        /// <summary>
        /// Guid.Empty stands for "no owner"; TaskList returns null in that state.
        /// </summary>
        private Guid _Owner = Guid.Empty;
        public static PinBoard Task
        {
            get{return Nested._Instance;}
        }

        private PinBoard()
        {
        }
        private class Nested
        {
            static internal readonly PinBoard _Instance;
            static Nested()
            {
                _Instance = new PinBoard();
            }

            public Nested()
            {
            }
        }

        public CYRIVOSession Session
        {
            get
            {
                if (_Session == null)
                {
                    _Session = new CYRIVOSession();                 
                }
                return _Session;
            }
        }

        public Guid Owner
        {
            get
            {
                return _Owner;
            }
            set
            {
                // With an empty owner no list can exist, because TaskList returns null then. So
                // disposal is only needed when an owner was already set. Assigning the same Guid
                // again still drops the list.
                if (!_Owner.Equals(Guid.Empty))
                {
                    if (_TaskList != null)
                    {
                        // Disposing stops the alert timer. Handlers attached to the old list are
                        // not moved to the new one.
                        _TaskList.Dispose();
                    }
                    _TaskList = null;
                }
                _Owner = value;
            }
        }



        public TaskList TaskList
        {
            get
            {
                // Callers must handle null here until Owner has been set.
                if (_Owner == Guid.Empty)
                {
                    return null;
                }
                if (_TaskList == null)
                {
                    // Built once per owner and reused until Owner is assigned again.
                    _TaskList = new TaskList(Owner);
                }
                return _TaskList;
            }
        }
    }

    public sealed class TaskList : XPCollection<Task>           //wird bei MinisterUserChanged neu initialisiert auf den neuen Owner
    {
        bool _Disposed = false;
        TaskAlertEventHandler _TaskAlertEventHandler;
        System.Timers.Timer _AlertTimer;
        System.Threading.SynchronizationContext _SyncContext;

        /// <summary>
        /// Loads every task where Owner equals the owner, or Zustaendig equals the owner, or
        /// Zustaendig equals CommonUserT2T.CommonUserT2TGuid. Tasks carrying the common-user Guid
        /// therefore appear in every owner's list.
        /// </summary>
        internal TaskList(Guid owner)
            : base(PinBoard.Task.Session, new GroupOperator(GroupOperatorType.Or, new BinaryOperator("Owner", owner), new BinaryOperator("Zustaendig", owner), new BinaryOperator("Zustaendig", CommonUserT2T.CommonUserT2TGuid)))
        {
            Owner = owner;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_AlertTimer != null)
                {
                    // The timer is stopped before it is released, and the base collection is
                    // disposed only after the timer is gone.
                    _AlertTimer.Stop();
                    _AlertTimer.Dispose();
                    _AlertTimer = null;
                    _Disposed = true;
                }
            }
            base.Dispose(disposing);
        }
        public Guid Owner {get; private set;}
        
        /// <summary>
        /// Matches the link by Oid and by the pin's class name, so equal Oids of different types do
        /// not collide.
        /// </summary>
        public Task GetTask(XPObject pin)       //pin should be of Class <> Task
        {
            // The scan is linear and returns the first match. GetType().Name is the short class
            // name without namespace. So a pin with Oid 5 matches a task with FK_Link 5 only when
            // that task's TypeName equals this short name.
            string pinName = pin.GetType().Name;
            foreach (var task in this)
            {
                if (task.FK_Link == pin.Oid && task.TypeName == pinName)
                {
                    return task;
                }
            }
            return null;
        }

        public event TaskAlertEventHandler TaskAlert
        {
            add
            {
                // Once the list is marked disposed, new subscriptions are ignored without an
                // error.
                if (_Disposed)
                {
                    return;
                }
                if (_AlertTimer == null)
                {
                    // The context of the first subscriber's thread is captured. When the first
                    // subscription comes from a UI thread, scans and handlers run on that thread.
                    // Without a context (null), they run on the timer's thread-pool thread.
                    _SyncContext = System.Threading.SynchronizationContext.Current;
                    // The interval is 17000 ms, so a scan runs about every 17 seconds. The timer
                    // is created once per list, however many handlers subscribe.
                    _AlertTimer = new Timer(17000);
                    _AlertTimer.Elapsed += pAlertTimer_Elapsed;
                    _AlertTimer.Start();
                }
                _TaskAlertEventHandler += value;
            }
            remove
            {
                // Removing the last handler leaves the timer running; later ticks then do nothing
                // because no handler is set.
                _TaskAlertEventHandler -= value;
            }
        }

        private void pAlertTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (_TaskAlertEventHandler != null)
                {
                    // Disabling the timer during the scan stops a slow handler from overlapping
                    // the next tick.
                    _AlertTimer.Enabled = false;        //Timer stoppen bis die EventHandling-Methode wieder beendet ist
                    if (_SyncContext != null)
                    {
                        // Send blocks this timer thread until the scan and the handlers have
                        // finished on the captured context.
                        _SyncContext.Send(delegate { pCheckTaskListAlerts(); }, null);
                    }
                    else
                    {
                        pCheckTaskListAlerts();
                    }
                }
            }
            finally
            {
                // Re-enables the timer after the scan, also when the scan threw. When no handler
                // was attached, the timer was never disabled and nothing changes.
                if (!_AlertTimer.Enabled)               //wenn nach EventHandling timer noch disabled dann wieder enabeln
                {
                    _AlertTimer.Enabled = true;
                }
            }
        }

        private void pCheckTaskListAlerts()
        {
            // Due tasks are collected first and raised once, so handlers get all of them in one
            // list. Nothing is raised when none are due.
            List<Task> alertList = new List<Task>();
            foreach (Task task in this)
            {
                if (task.Erinnern)
                {
                    // Compared against local time. A task with Erinnern set and Datum at 09:00 is
                    // reported on every tick from 09:00 onward, for as long as Erinnern stays set.
                    if (task.Datum < DateTime.Now)
                    {
                        alertList.Add(task);
                    }
                }
            }
            if (alertList.Count > 0)
            {
                _TaskAlertEventHandler(new TaskAlertEventArgs(alertList));
            }
        }
    }

    public sealed class TaskAlertEventArgs : System.EventArgs
    {
        internal TaskAlertEventArgs(List<Task> alarmList)
        {
            // The list built by pCheckTaskListAlerts is stored as is, not copied.
            Tasks = alarmList;
        }

        public List<Task> Tasks {get; private set;}
    }
}
