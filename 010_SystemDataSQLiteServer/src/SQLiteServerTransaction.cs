using System;
using System.Data;

namespace System.Data.SQLiteServer {
    /// <summary>
    /// One BEGIN on construction and exactly one COMMIT or ROLLBACK afterwards. Disposing an open
    /// transaction rolls it back.
    /// </summary>
    public class SQLiteServerTransaction : IDbTransaction {
        private bool _isDisposed;
        private SQLiteServerConnection _connection;
        private IsolationLevel _isolationLevel = IsolationLevel.Serializable;
        private bool _isOpen;

        internal SQLiteServerTransaction(SQLiteServerConnection connection, IsolationLevel isolationLevel) {
            if (connection == null) {
                throw new ArgumentNullException(
                    "Failed to construct transaction. The given connection is invalid."
                );
            }

            if (connection.State != ConnectionState.Open) {
                throw new ArgumentException(
                    "Failed to construct transaction. The given connection is not open."
                );
            }

            // Only one transaction per connection at a time.
            if (connection.Transaction != null) {
                throw new InvalidOperationException(
                    "Failed to construct transaction. There is already an open transaction for the given connection."
                );
            }

            string sql;

            // BEGIN IMMEDIATE takes SQLite's write lock at once, while plain BEGIN is deferred
            // until first access. Any other level throws before anything is sent.
            if (isolationLevel == IsolationLevel.Serializable) {
                sql = "BEGIN IMMEDIATE;";
            } else if (isolationLevel == IsolationLevel.ReadCommitted) {
                sql = "BEGIN;";
            } else {
                throw new ArgumentException(string.Format(
                    "Failed to construct transaction. Unsupported transaction isolation level \"{0}\".",
                    isolationLevel.ToString()
                ));
            }

            _connection = connection;
            _isolationLevel = isolationLevel;
            // _isOpen is set only after BEGIN succeeds, so a failed BEGIN leaves nothing for
            // Dispose to roll back.
            _connection.ExecuteNonQuery(sql);
            _isOpen = true;
        }

        #region IDbTransaction members

        /// <summary>Disposes the transaction (ROLLBACK if still open).</summary>
        /// <remarks>(IDisposable.Dispose).</remarks>
        private void Dispose(bool disposing) {
            if (_isDisposed) {
                return;
            }

            // Only an explicit Dispose rolls back; the finalizer sends no SQL. Rollback runs
            // before _isDisposed is set because CloseTransaction checks for disposal. Its errors
            // are swallowed so Dispose does not throw, for example when the connection is already
            // closed.
            if (disposing && _isOpen) {
                try {
                    Rollback();
                } catch {
                }
            }

            _isDisposed = true;
        }

        ~SQLiteServerTransaction() {
            Dispose(false);
        }

        /// <summary>Disposes the transaction (ROLLBACK if still open).</summary>
        /// <remarks>(IDisposable.Dispose).</remarks>
        public void Dispose() {
            Dispose(true);
        }

        /// <summary>Gets the <see cref="System.Data.IDbConnection"/> object associated with the transaction.</summary>
        /// <returns>The <see cref="System.Data.IDbConnection"/> object associated with the transaction.</returns>
        /// <exception cref="ObjectDisposedException">The transaction is disposed.</exception>.
        /// <remarks>(IDbTransaction.Connection).</remarks>
        public IDbConnection Connection {
            get {
                CheckDisposed();
                return _connection;
            }
        }

        /// <summary>Specifies the <see cref="System.Data.IsolationLevel"/> for this transaction.</summary>
        /// <returns>The <see cref="System.Data.IsolationLevel"/> for this transaction.</returns>
        /// <exception cref="ObjectDisposedException">The transaction is disposed.</exception>.
        /// <remarks>
        /// <para>(IDbTransaction.IsolationLevel).</para>
        /// <para>
        /// The isolation level is specified when the transaction is created by calling
        /// <see cref="SQLiteServerConnection.BeginTransaction"/>.
        /// </para>
        /// <para>SQLite supports Serializable (default) and ReadCommitted transaction isolation levels.</para>
        /// </remarks>
        public IsolationLevel IsolationLevel {
            get {
                CheckDisposed();
                return _isolationLevel;
            }
        }

        /// <summary>Returns true if the transaction is in open state, false otherwise.</summary>
        /// <exception cref="ObjectDisposedException">The transaction is disposed.</exception>.
        public bool IsOpen {
            get {
                CheckDisposed();
                return _isOpen;
            }
        }

        /// <summary>Commits the database transaction.</summary>
        /// <exception cref="ObjectDisposedException">The transaction is disposed.</exception>.
        /// <exception cref="InvalidOperationException">
        /// <para>The connection isn't open.</para>
        /// <para>-or-</para>
        /// <para>The transaction has already been committed or rolled back.</para>
        /// </exception>.
        /// <remarks>(IDbTransaction.Commit).</remarks>
        public void Commit() {
            CloseTransaction(true);
        }

        /// <summary>Rolls back a transaction from a pending state.</summary>
        /// <exception cref="ObjectDisposedException">The transaction is disposed.</exception>.
        /// <exception cref="InvalidOperationException">
        /// <para>The connection isn't open.</para>.
        /// <para>-or-</para>
        /// <para>The transaction has already been committed or rolled back.</para>
        /// </exception>
        /// <remarks>(IDbTransaction.Rollback).</remarks>
        public void Rollback() {
            CloseTransaction(false);
        }

        #endregion

        private void CloseTransaction(bool isCommit) {
            CheckDisposed();

            if (_connection.State != ConnectionState.Open) {
                throw new InvalidOperationException("Failed to close transaction. The connection isn't open.");
            }

            if (!_isOpen) {
                throw new InvalidOperationException("Failed to close transaction. The transaction has already been committed or rolled back.");
            }

            // _isOpen is cleared only after the statement succeeds, so a failed COMMIT leaves the
            // transaction open for a later Rollback.
            _connection.ExecuteNonQuery(isCommit ? "COMMIT;" : "ROLLBACK;");
            _isOpen = false;
            // The connection is told only after the statement has succeeded.
            _connection.TransactionClosed();
        }

        /// <summary>Checks if the instance has been disposed. If yes, <see cref="System.ObjectDisposedException"/> is thrown.</summary>
        /// <exception cref="System.ObjectDisposedException">The object has been disposed.</exception>
        private void CheckDisposed() {
            if (_isDisposed) {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }
    }
}
