/*
 * Keeps message records in the process-wide MemoryCache, keyed by the message id as a string, in
 * front of the database-backed store. Existence, processed, sent and error-count checks go through
 * GetOrLoad, which reads from the base store only on a cache miss. Saves and bulk reads put the
 * records they touch into the cache. The Mark methods update the base store first and then evict
 * the entry, so the next check reloads the changed flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Core.Infrastructure
{
    /// <summary>
    /// Implements the message store. 
    /// </summary>
    public class CachedMessageStore : MessageStore
    {
        #region Constructors

        public CachedMessageStore(IConnectionStringProvider connectionStringProvider,
            INodeConfiguration nodeConfiguration)
            : base(connectionStringProvider, nodeConfiguration)
        {
        }

        #endregion

        /// <summary>
        /// The sliding expiration is the larger of RequestTimeOut and RecoveryInterval plus 30
        /// seconds. For example, 60 s and 120 s give 150 s.
        /// </summary>
        private CacheItemPolicy GetItemPolicy()
        {
            return new CacheItemPolicy
            {
                SlidingExpiration = TimeSpan.FromSeconds(Math.Max(NodeConfiguration.RequestTimeOut.TotalSeconds,
                    NodeConfiguration.RecoveryInterval.TotalSeconds) + 30)
            };
        }

        private MessageStoreBase.MessageDb GetOrLoad(Guid idMessage)
        {
            var cache = MemoryCache.Default;

            var db = cache.Get(idMessage.ToString()) as MessageDb;
            if (db == null)
            {
                db = GetMessageDbById(idMessage);
                // A missing message is not cached, so each check for it queries the base store
                // again.
                if (db != null)
                {
                    cache.Set(idMessage.ToString(), db, GetItemPolicy());
                }
            }

            return db;
        }

        protected override IEnumerable<TMessage> GetMessages<TMessage, TPayload>(string sql,
            object parameter,
            Func<MessageDb, TPayload, TMessage> messageFactory, 
            Action<MessageDb> onMessage = null)
        {
            // By default every row read is cached. A caller-supplied onMessage replaces this, so
            // those rows are not cached.
            return base.GetMessages(sql, parameter, messageFactory,
                                    onMessage ??
                                    (db =>
                                     MemoryCache.Default.Set(db.IdMessage.ToString(), db, GetItemPolicy())));
        }

        protected override void SaveMessageDb(MessageDb messageDb, MessageBlobDb blobDb)
        {
            base.SaveMessageDb(messageDb, blobDb);
            MemoryCache.Default.Set(messageDb.IdMessage.ToString(), messageDb, GetItemPolicy());
        }

        protected override bool Exists(Guid idMessage)
        {
            var db = GetOrLoad(idMessage);
            return (db != null);
        }

        protected override bool IsProcessed(Guid idMessage)
        {
            var db = GetOrLoad(idMessage);
            return (db != null && db.IsProcessed);
        }

        protected override void MarkAsProcessed(Guid idMessage)
        {
            base.MarkAsProcessed(idMessage);
            // Evicting after the base update makes the next GetOrLoad reload the record instead of
            // serving the old flags.
            MemoryCache.Default.Remove(idMessage.ToString());
        }

        protected override bool IsSent(Guid idMessage)
        {
            var db = GetOrLoad(idMessage);
            return (db != null && db.IsSent);
        }

        protected override void MarkAsSent(Guid idMessage)
        {
            base.MarkAsSent(idMessage);
            MemoryCache.Default.Remove(idMessage.ToString());
        }

        protected override void MarkAsError(IMessage message)
        {
            base.MarkAsError(message);
            MemoryCache.Default.Remove(message.IdMessage.ToString());
        }

        protected override int GetErrorCount(Guid idMessage)
        {
            var db = GetOrLoad(idMessage);
            // An unknown message counts as having zero errors.
            return db == null ? 0 : db.ErrorCount;
        }
    }
}
