/*
 * Holds per-session state. This covers the database connection and its single active transaction,
 * and caches of loaded objects, permissions and worktime models. It also holds the logged-in
 * calendar user and the scheduler view and filter selections. Database helpers reach it through
 * CurrentSession, which asks the registered SessionMinister for it. Beginning a transaction
 * reloads the caches, and rolling back empties the object cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraScheduler;

namespace drametro.scheduler
{
    public class Session
    {
        #region Singleton, DbConnection and DbTransactions
        private IDbConnection _dbConnection;

        #region Construction
        public Session(IDbConnection dbConnection)
        {
            _dbConnection = dbConnection;
        }
        #endregion

        public static Session CurrentSession
        {
            get
            {
                return SessionMinister.Instance.CurrentSession;
            }
        }

        public IDbConnection DbConnection
        {
            get
            {
                // Opens the connection on any access where it is not open, so callers never open
                // it themselves.
                if (_dbConnection.State != ConnectionState.Open)
                {
                    _dbConnection.Open();
                }

                return _dbConnection;
            }
        }

        public IDbTransaction DbTransaction { get; private set; }

        public IDbTransaction BeginTransaction()
        {
            // Only the first call starts a transaction and reloads caches; later calls before
            // commit or rollback return the same transaction. The reloads run after the
            // transaction has been opened.
            if (DbTransaction == null)
            {
                DbTransaction = DbConnection.BeginTransaction();
                // Reload caches
                ObjectCache.Clear();
                PermissionCache = PersistencyBase.SelectAll<Permission>();
                WorkTimeModelCache = PersistencyBase.SelectAll<WorkTimeModel>();
            }
            return DbTransaction;
        }

        public void CommitTransaction()
        {
            if (DbTransaction != null)
            {
                DbTransaction.Commit();
                // Only the reference is cleared; ObjectCache keeps the objects loaded so far.
                DbTransaction = null;
            }
        }

        public void RollbackTransaction()
        {
            if (DbTransaction != null)
            {
                DbTransaction.Rollback();
                DbTransaction = null;
                // Cached objects may hold values written in the discarded transaction, so the
                // cache is emptied. The permission and worktime model caches stay as they were
                // loaded.
                ObjectCache.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Keyed by KeyIdentifier strings such as worktime[42], as read by NonRevisionBase.Select.
        /// </summary>
        internal Dictionary<String, PersistencyBase> ObjectCache { get; } = new Dictionary<String, PersistencyBase>();

        #region User and Permissions
        public CalendarUser User { get; private set; } = null;

        public void LoginUser(CalendarUser user)
        {
            this.User = user;
        }

        /// <summary>
        /// Logs in the calendar user of the given role, a therapist user or the secretary.
        /// </summary>
        public void LoginUser(CalendarUserRole userRole, Guid userGuid)
        {
            switch (userRole)
            {
                case CalendarUserRole.TherapistAndAdmin: LoginUser(new AdminTherapistUser(userGuid)); break;
                case CalendarUserRole.TherapistAndGuest: LoginUser(new GuestTherapistUser(userGuid)); break;
                case CalendarUserRole.SecretaryUser: LoginUser(new SecretaryUser(userGuid)); break;
                // Any role not listed, including unexpected values, logs in as a normal therapist.
                default: LoginUser(new NormalTherapistUser(userGuid)); break;
            }
        }

        public void LogoutUser()
        {
            this.User = null;
        }

        public Boolean IsUserLoggedIn
        {
            get { return this.User != null; }
        }

        public List<Permission> PermissionCache { get; private set; } = new List<Permission>();

        public Guid? UserGuid
        {
            // Null when no user is logged in.
            get { return this.User?.UserGuid; }
        }
        #endregion

        #region Worktime model management
        public List<WorkTimeModel> WorkTimeModelCache { get; private set; } = new List<WorkTimeModel>();
        #endregion

        #region Client information
        public Device Device { get; set; } = null;
        #endregion

        #region Appointment series management
        public AppointmentSeriesHandler AppointmentSeriesHandler { get; } = new AppointmentSeriesHandler();
        #endregion

        #region Scheduler interval
        public TimeInterval SchedulerInterval { get; set; } = TimeInterval.Empty;
        public SchedulerViewType SchedulerViewType { get; set; } = SchedulerViewType.Day;
        #endregion

        #region Current filter selections
        /// <summary>
        /// The session only owns these list instances, which are never replaced; other code fills
        /// and reads them.
        /// </summary>
        public List<Therapist> VisibleTherapists { get; } = new List<Therapist>();
        public List<Room> VisibleRooms { get; } = new List<Room>();
        #endregion

        #region Search result
        public List<Appointment> SearchResult { get; } = new List<Appointment>();
        #endregion
    }
}
