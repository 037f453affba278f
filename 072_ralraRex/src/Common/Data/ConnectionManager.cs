/*
 * Tracks database transactions per thread. GetCurrent gives each thread its own ConnectionManager,
 * kept in a named thread data slot, and callers ask it for connections and commands. While the
 * all-provider counter or a provider's own counter is above zero, connections come from one
 * ConnectionTransactionContainer per connection-string hash, and that container's single
 * transaction is attached to each command. Otherwise fresh, untracked connections are returned.
 * Begin calls only increment counters, and only the commit that brings a counter back to zero
 * really commits and closes, so nested begin/commit pairs become one real transaction.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using ralraRex.Common.Data;
namespace ralraRex.Common.Data
{
    /// <summary>
    /// Wraps one connection with at most one transaction, which is started on the first Open.
    /// </summary>
    internal class ConnectionTransactionContainer : ConnectionContainer
    {
        IDbTransaction dbTransaction;

        public ConnectionTransactionContainer(IDbConnection dbConnection, ConnectionManager manager) : base(dbConnection, manager)
        {
        }

        public override void Open()
        {
            // The null check means only the first Open opens the connection and starts the
            // transaction. Later calls return without touching the connection, so all commands
            // sharing this container get the same transaction.
            if (dbTransaction == null)
            {
                base.Open();
                dbTransaction = DbConnection.BeginTransaction();
            }
        }

        /// <summary>
        /// Returns the already started transaction after the first call rather than starting
        /// another one.
        /// </summary>
        public IDbTransaction BeginTransaction()
        {
            Open();

            return dbTransaction;
        }


        public void Rollback()
        {
            if (dbTransaction != null)
            {
                dbTransaction.Rollback();
            }

            // Close runs even when no transaction exists, so both Rollback and Commit also end use
            // of the connection.
            Close();
        }

        public void Commit()
        {
            if (dbTransaction != null)
            {
                dbTransaction.Commit();
            }

            Close();
        }

    }
}

namespace ralraRex.Common
{
    public class ConnectionManager : IConnectionManager, ITransactionManager, IDisposable
    {
        /// <summary>
        /// Name of the thread data slot that holds each thread's manager.
        /// </summary>
        static string threadSlotName = "__ConnectionManager";

        #region Static methods
        public static void BeginTransationsAllProviders()
        {
            GetCurrent().BeginTransaction();
        }

        public static void CommitTransationsAllProviders()
        {
            GetCurrent().Commit();
        }

        public static void RollbackTransationsAllProviders()
        {
            GetCurrent().Rollback();
        }
        #endregion

        /// <summary>
        /// Nesting depth of BeginTransaction() calls that cover every provider; Commit() only
        /// commits when this returns to zero.
        /// </summary>
        int allProvidersTranCount = 0;
        /// <summary>
        /// Nesting depth per provider, used by the provider overloads of Commit and Rollback.
        /// </summary>
        Dictionary<DbProvider, int> tranCounters = new Dictionary<DbProvider, int>();

        /// <summary>
        /// Keyed by the hash of the connection string, so providers with the same connection string
        /// share one connection and transaction.
        /// </summary>
        ClassValuedDictionary<int, ConnectionTransactionContainer> connections = new ClassValuedDictionary<int, ConnectionTransactionContainer>();

        #region Constructors
        private ConnectionManager()
        {
        }

        /// <summary>
        /// Creates the manager for the calling thread on first use; a manager stored by one thread
        /// is not returned to another.
        /// </summary>
        public static ConnectionManager GetCurrent()
        {
            ConnectionManager manager = Thread.GetData(Thread.GetNamedDataSlot(threadSlotName)) as ConnectionManager;

            if (manager == null)
            {
                manager = new ConnectionManager();

                Thread.SetData(Thread.GetNamedDataSlot(threadSlotName), manager);
            }

            return manager;
        }
        #endregion

        #region IConnectionManager Members
        private bool IsGlobalTransactionStarted()
        {
            return allProvidersTranCount > 0;
        }

        private bool IsTransactionStarted(DbProvider dbProvider)
        {
            return tranCounters.ContainsKey(dbProvider) && tranCounters[dbProvider] > 0;
        }

        private ConnectionTransactionContainer GetConnectionContainer(DbProvider dbProvider)
        {
            // A container is created only while a transaction is active, so outside transactions
            // this lookup can return null.
            ConnectionTransactionContainer result = connections[dbProvider.ConnectionString.GetHashCode()];

            if (result == null && (IsGlobalTransactionStarted() || IsTransactionStarted(dbProvider)))
            {
                result = new ConnectionTransactionContainer(dbProvider.CreateConnection(), null);

                connections[result.ConnectionString.GetHashCode()] = result;

                // When only the global counter is active, this also records a per-provider depth
                // of one, so IsTransactionStarted is true for this provider until the counters are
                // cleared.
                if (!IsTransactionStarted(dbProvider))
                {
                    BeginTransaction(dbProvider);
                }
            }

            return result;
        }

        public IDbConnection GetConnection(DbProvider dbProvider)
        {
            // Inside a transaction the shared, tracked connection is returned; otherwise a new
            // connection that the manager does not track.
            if (IsGlobalTransactionStarted() || IsTransactionStarted(dbProvider))
            {
                return GetConnectionContainer(dbProvider).DbConnection;
            }

            return dbProvider.CreateConnection();
        }

        public void OpenConnection(IDbConnection connection)
        {
            // Under a global transaction the container opens the connection when GetCommand starts
            // the transaction, so opening here is skipped; this overload does not look at
            // per-provider counters.
            if (!IsGlobalTransactionStarted())
            {
                connection.Open();
            }
        }

        public void OpenConnection(IDbConnection connection, DbProvider dbProvider)
        {
            // Skips opening while this provider has an active transaction, leaving the connection
            // to the container.
            if (!IsTransactionStarted(dbProvider))
            {
                connection.Open();
            }
        }

        public void CloseConnection(IDbConnection connection)
        {
            if (!IsGlobalTransactionStarted())
            {
                connection.Close();
            }
        }

        public void CloseConnection(IDbConnection connection, DbProvider dbProvider)
        {
            if (!IsTransactionStarted(dbProvider))
            {
                connection.Close();
            }
        }

        public IDbCommand GetCommand(string text, DbProvider dbProvider)
        {
            IDbCommand result = dbProvider.CreateCommand(text);

            // The command only gets a transaction here; its connection is not assigned in this
            // method.
            if (IsGlobalTransactionStarted() || IsTransactionStarted(dbProvider))
            {
                ConnectionTransactionContainer connectionContainer = GetConnectionContainer(dbProvider);

                // The first call opens the connection and begins the transaction; if that throws,
                // the container is rolled back and closed before the exception is rethrown.
                try
                {
                    result.Transaction = connectionContainer.BeginTransaction();
                }
                catch
                {
                    connectionContainer.Rollback();
                    throw;
                }
            }

            return result;
        }
        #endregion

        #region ITransactionManager Members
        /// <summary>
        /// Closes every tracked connection and forgets all containers.
        /// </summary>
        private void Close()
        {
            foreach (ConnectionTransactionContainer cc in connections.Values)
            {
                cc.Close();
            }

            connections.Clear();
        }

        private void Close(ConnectionTransactionContainer cc)
        {
            cc.Close();
            connections.Remove(cc.ConnectionString.GetHashCode());
        }

        /// <summary>
        /// Hàm BeginTransaction sẽ cộng biến đếm tran cho tất cả connection.
        /// </summary>
        public void BeginTransaction()
        {
            allProvidersTranCount++;
        }

        public void BeginTransaction(DbProvider dbProvider)
        {
            if (tranCounters.ContainsKey(dbProvider))
            {
                tranCounters[dbProvider] = tranCounters[dbProvider] + 1;
            }
            else
            {
                tranCounters.Add(dbProvider, 1);
            }
        }


        /// <summary>
        /// Hàm Commit dùng cho tất cả Provider.
        /// </summary>
        public void Commit()
        {
            // Example: two BeginTransaction() calls set the count to 2. The first Commit() drops
            // it to 1 and does nothing. The second reaches 0, clears per-provider depths and
            // commits every container, and the finally block closes and removes the containers
            // even if a commit throws.
            if (--allProvidersTranCount == 0)
            {
                try
                {
                    tranCounters.Clear();

                    foreach (ConnectionTransactionContainer cc in connections.Values)
                    {
                        cc.Commit();
                    }
                }
                finally
                {
                    Close();
                }
            }
        }

        public void Commit(DbProvider dbProvider)
        {
            // The provider must already have a counter, or the Dictionary indexer throws
            // KeyNotFoundException. Only the outermost commit for this provider commits its
            // container and removes it from the map.
            if (--tranCounters[dbProvider] == 0)
            {
                ConnectionTransactionContainer cc = GetConnectionContainer(dbProvider);

                if (cc != null)
                {
                    try
                    {
                        cc.Commit();
                    }
                    finally
                    {
                        Close(cc);
                    }
                }
            }
        }


        /// <summary>
        /// Hàm Rollback là hàm cha, chỉ Rollback cho tất cả Provider.
        /// Nếu không có Provider nào là TransactionProvider thì hàm không làm gì cả.
        /// </summary>
        public void Rollback()
        {
            // Does nothing unless a global transaction was begun; per-provider transactions alone
            // are left untouched.
            if (allProvidersTranCount > 0)
            {
                RollbackAll();
            }
        }

        private void RollbackAll()
        {
            // Counters are reset before any connection is touched, so even a rollback that throws
            // leaves no transaction counted.
            allProvidersTranCount = 0;

            tranCounters.Clear();

            try
            {
                foreach (ConnectionTransactionContainer cc in connections.Values)
                {
                    cc.Rollback();
                }
            }
            finally
            {
                Close();
            }
        }

        public void Rollback(DbProvider dbProvider)
        {

            // Removing the entry drops every nested level for this provider at once; for example,
            // a depth of 3 goes straight to none. The lookup below then finds an existing
            // container, but creates a new one only if a global transaction is active.
            if (tranCounters[dbProvider] > 0)
            {
                tranCounters.Remove(dbProvider);

                ConnectionTransactionContainer cc = GetConnectionContainer(dbProvider);

                if (cc != null)
                {
                    try
                    {
                        cc.Rollback();
                    }
                    finally
                    {
                        Close(cc);
                    }
                }
            }
        }
        #endregion

        public void Dispose()
        {
            // This clears the thread's slot, so the next GetCurrent on this thread creates a fresh
            // manager. Pending transactions are rolled back and open connections closed here.
            try
            {
                // RollbackAll runs regardless of the global count, unlike Rollback(), so
                // containers are rolled back and closed even at depth zero.
                RollbackAll();
            }
            finally
            {
                Thread.SetData(Thread.GetNamedDataSlot(threadSlotName), null);
            }
        }
    }
}
