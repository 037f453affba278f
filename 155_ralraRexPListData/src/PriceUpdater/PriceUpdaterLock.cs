/*
 * Serialises price updates through MsSqlGetAppLockWrapper on a connection that this class creates
 * and owns. The lock resource is named by the Entity "PriceUpdater" together with a Key. The Key
 * is empty for the constructor without a list id, or holds the list id, so a lock can cover all
 * lists or just one.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Locks;
using ralraRex.MetaData.Server;

namespace ralraRex.PList.Data.PriceUpdater
{
    public class PriceUpdaterLock : IPersistentConnectionLock
    {
        private readonly SqlConnection _connection;
        private readonly IPersistentConnectionLock _lock;

        public PriceUpdaterLock(IConnectionStringProvider connectionStringProvider)
            : this(connectionStringProvider, Guid.Empty)
        {
        }

        public PriceUpdaterLock(IConnectionStringProvider connectionStringProvider, Guid idPList)
        {
            if (connectionStringProvider == null)
                throw new ArgumentNullException("connectionStringProvider");

            _connection = new SqlConnection(connectionStringProvider.ConnectionString);
            Entity = "PriceUpdater";
            // Guid.Empty maps to an empty key; other ids use the "N" format, which is 32 hex
            // digits without hyphens.
            Key = idPList == Guid.Empty ? string.Empty : idPList.ToString("N");
            _lock = new MsSqlGetAppLockWrapper(_connection, Entity, Key);
        }

        public string Entity { get; private set; }
        public string Key { get; private set; }

        /// <summary>
        /// Disposes the lock before the connection it was built on.
        /// </summary>
        public void Dispose()
        {
            _lock.Dispose();
            _connection.Dispose();
        }

        /// <summary>
        /// Opens the connection on every call, and SqlConnection.Open throws on a connection that
        /// is already open, so TryLock can succeed only once per instance.
        /// </summary>
        public bool TryLock(TimeSpan timeout)
        {
            _connection.Open();
            return _lock.TryLock(timeout);
        }

        public void Release()
        {
            _lock.Release();
        }
    }
}
