using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Reserve;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Interfaces.Infrastructure;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Core.Infrastructure
{
    /// <summary>
    /// Implements the message store.
    /// </summary>
    public class MessageStore : MessageStoreBase, IMessageStore<IMessage>
    {
        public MessageStore(IConnectionStringProvider connectionStringProvider,
            INodeConfiguration nodeConfiguration)
            : base(connectionStringProvider, nodeConfiguration)
        {
        }

        /// <summary>
        /// Returns requests this node has sent whose ExpiresUtc has passed and that have no
        /// processed response. A response that exists but is not yet processed does not count as an
        /// answer, so its request is still returned.
        /// </summary>
        public IEnumerable<ReserveRequestMessage> GetDeadRequests()
        {
            const string sql = @"
select m.*, b.* 
from dbo.Messages m 
	left join dbo.MessageBlobs b on m.IdMessage = b.IdMessage 
where MessageType = @Type and m.IsSent = 1 and m.IdSender = @IdSender and @Now > m.ExpiresUtc
	and not exists(
                select * 
                from dbo.Messages m2 
                where m2.MessageType = @Type2 and m2.RespondedTo = m.IdMessage 
                    and IsProcessed = 1)";

            // Now is UTC to match the UTC columns. Unlike the other queries, this one has no row
            // cap and no ErrorCount filter.
            return GetMessages<ReserveRequestMessage, ReserveRequest>(sql,
                new
                {
                    Type = MessageTypes.ReserveRequestMessage,
                    Now = DateTime.UtcNow,
                    Type2 = MessageTypes.ReserveResponseMessage,
                    IdSender = NodeConfiguration.IdNode,
                    MaxErrorCount = NodeConfiguration.MaxErrorCount
                },
                CreateReserveRequest);
        }

        /// <summary>
        /// Returns at most 100 requests per call. Rows whose ErrorCount has reached MaxErrorCount
        /// are never selected again.
        /// </summary>
        public IEnumerable<ReserveRequestMessage> GetNotSentRequests()
        {
            // A message is eligible only after a third of its lifetime has passed since
            // CreatedUtc. A 30-minute lifetime waits 10 minutes. The division is integer, so a
            // 10-minute lifetime waits 3, and anything under 3 minutes is eligible at once.
            const string sql = @"
select top 100 m.*, b.* 
from dbo.Messages m 
    left join dbo.MessageBlobs b on m.IdMessage = b.IdMessage 
where MessageType = @Type and IsSent = 0 and IdSender = @IdSender and ErrorCount < @MaxErrorCount
    and @Now > dateadd(minute, datediff(minute, CreatedUtc, ExpiresUtc) / 3, CreatedUtc)";

            return GetMessages<ReserveRequestMessage, ReserveRequest>(sql,
                new
                        {
                            Type = MessageTypes.ReserveRequestMessage,
                            IdSender = NodeConfiguration.IdNode,
                            MaxErrorCount = NodeConfiguration.MaxErrorCount,
                            Now = DateTime.UtcNow
                        },
                CreateReserveRequest);
        }

        /// <summary>
        /// Selects requests addressed to this node rather than sent by it, with the same cap, error
        /// limit and one-third delay as outgoing requests.
        /// </summary>
        public IEnumerable<ReserveRequestMessage> GetUnprocessedRequests()
        {
            const string sql = @"
select top 100 m.*, b.* 
from dbo.Messages m 
    left join dbo.MessageBlobs b on m.IdMessage = b.IdMessage 
where MessageType = @Type and IsProcessed = 0 and IdDestination = @IdDestination and ErrorCount < @MaxErrorCount
    and @Now > dateadd(minute, datediff(minute, CreatedUtc, ExpiresUtc) / 3, CreatedUtc)";

            return GetMessages<ReserveRequestMessage, ReserveRequest>(sql,
                new
                        {
                            Type = MessageTypes.ReserveRequestMessage,
                            IdDestination = NodeConfiguration.IdNode,
                            MaxErrorCount = NodeConfiguration.MaxErrorCount,
                            Now = DateTime.UtcNow
                        },
                CreateReserveRequest);
        }

        /// <summary>
        /// Outgoing responses follow the same rules as outgoing requests: created by this node, not
        /// yet sent, under the error limit, and past a third of their lifetime.
        /// </summary>
        public IEnumerable<ReserveResponseMessage> GetNotSentResponses()
        {
            const string sql = @"
select top 100 m.*, b.* 
from dbo.Messages m 
    left join dbo.MessageBlobs b on m.IdMessage = b.IdMessage 
where IsSent = 0 and IdSender = @IdSender and MessageType = @Type and ErrorCount < @MaxErrorCount
    and @Now > dateadd(minute, datediff(minute, CreatedUtc, ExpiresUtc) / 3, CreatedUtc)";

            return GetMessages<ReserveResponseMessage, ReserveResponse>(sql,
                new
                        {
                            Type = MessageTypes.ReserveResponseMessage,
                            IdSender = NodeConfiguration.IdNode,
                            MaxErrorCount = NodeConfiguration.MaxErrorCount,
                            Now = DateTime.UtcNow
                        },
                CreateReserveResponse);
        }

        /// <summary>
        /// Only this query orders its rows, so when more than 100 responses qualify, the newest are
        /// the ones returned.
        /// </summary>
        public IEnumerable<ReserveResponseMessage> GetUnprocessedResponses()
        {
            const string sql = @"
select top 100 m.*, b.* 
from dbo.Messages m 
    left join dbo.MessageBlobs b on m.IdMessage = b.IdMessage 
where MessageType = @Type and IsProcessed = 0 and IdDestination = @IdDestination and ErrorCount < @MaxErrorCount
    and @Now > dateadd(minute, datediff(minute, CreatedUtc, ExpiresUtc) / 3, CreatedUtc)
order by CreatedUtc desc";

            return GetMessages<ReserveResponseMessage, ReserveResponse>(sql,
                new
                        {
                            Type = MessageTypes.ReserveResponseMessage,
                            IdDestination = NodeConfiguration.IdNode,
                            MaxErrorCount = NodeConfiguration.MaxErrorCount,
                            Now = DateTime.UtcNow
                        },
                CreateReserveResponse);
        }

        /// <summary>
        /// Row factory for GetMessages. It copies the header columns unchanged and attaches the
        /// payload it is handed.
        /// </summary>
        private ReserveRequestMessage CreateReserveRequest(MessageDb db, ReserveRequest request)
        {
            return new ReserveRequestMessage(
                db.IdMessage,
                db.RespondedTo,
                db.CorrelationId,
                db.IdSender,
                db.IsBroadcast,
                db.IdDestination,
                request,
                db.CreatedUtc,
                db.ExpiresUtc);
        }

        private ReserveResponseMessage CreateReserveResponse(MessageDb db, ReserveResponse response)
        {
            return new ReserveResponseMessage(
                db.IdMessage,
                db.RespondedTo,
                db.CorrelationId,
                db.IdSender,
                db.IsBroadcast,
                db.IdDestination,
                response,
                db.CreatedUtc,
                db.ExpiresUtc);
        }

        #region IMessageStore<IMessage> Members

        ///<summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        ///</summary>
        public void Dispose()
        {
        }

        ///<summary>
        /// Determines whether the specified message exists.
        ///</summary>
        ///
        ///<returns>
        /// True if exists; otherwise, false.
        ///</returns>
        ///
        ///<param name="message">The message. Must not be null.</param>
        ///<exception cref="ArgumentNullException"><paramref name="message"/> is <see langword="null" /></exception>
        bool IMessageStore<IMessage>.Exists(IMessage message)
        {
            // Checked here so a null message fails with ArgumentNullException instead of failing
            // on the IdMessage access. The same applies to the other checked members below.
            if (message == null) throw new ArgumentNullException("message");
            return Exists(message.IdMessage);
        }

        ///<summary>
        /// Determines whether the specified message has already been processed.
        ///</summary>
        ///
        ///<returns>
        /// True if message has already been processed; otherwise, false.
        ///</returns>
        ///
        ///<param name="message">The message. Must not be null.</param>
        ///<exception cref="ArgumentNullException"><paramref name="message"/> is <see langword="null" /></exception>
        bool IMessageStore<IMessage>.IsProcessed(IMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            return IsProcessed(message.IdMessage);
        }

        ///<summary>
        /// Determines whether the specified message is already sent.
        ///</summary>
        ///
        ///<returns>
        /// True if message is already sent; otherwise, false.
        ///</returns>
        ///
        ///<param name="message">The message. Must not be null.</param>
        ///<exception cref="ArgumentNullException"><paramref name="message"/> is <see langword="null" /></exception>
        bool IMessageStore<IMessage>.IsSent(IMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            return IsSent(message.IdMessage);
        }

        ///<summary>
        /// Saves the specified message to the message store, so it can be sent later.
        ///</summary>
        ///
        ///<param name="message">The message.</param>
        void IMessageStore<IMessage>.Save(IMessage message)
        {
            // Save and MarkAsError receive the message itself, so any null check is left to the
            // overloads they call.
            Save(message);
        }

        ///<summary>
        /// Marks the specified message as processed.
        ///</summary>
        ///
        ///<param name="message">The message. Must not be null.</param>
        ///<exception cref="ArgumentNullException"><paramref name="message"/> is <see langword="null" /></exception>
        void IMessageStore<IMessage>.MarkAsProcessed(IMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            MarkAsProcessed(message.IdMessage);
        }

        ///<summary>
        /// Marks the specified message as sent.
        ///</summary>
        ///
        ///<param name="message">The message. Must not be null.</param>
        ///<exception cref="ArgumentNullException"><paramref name="message"/> is <see langword="null" /></exception>
        void IMessageStore<IMessage>.MarkAsSent(IMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            MarkAsSent(message.IdMessage);
        }

        ///<summary>
        /// Marks the specified message as an error.
        ///</summary>
        ///
        ///<param name="message">The message.</param>
        void IMessageStore<IMessage>.MarkAsError(IMessage message)
        {
            MarkAsError(message);
        }

        ///<summary>
        /// Determines whether the maximum number of errors count has been reached or not.
        ///</summary>
        ///
        ///<returns>
        /// True if yes; otherwise, false.
        ///</returns>
        ///
        ///<param name="message">The message to check.</param>
        bool IMessageStore<IMessage>.IsMaxErrorsExceeded(IMessage message)
        {
            return IsMaxErrorsExceeded(message);
        }

        ///<summary>
        /// Gets the errors count for the specified message.
        ///</summary>
        int IMessageStore<IMessage>.GetErrorsCount(IMessage message)
        {
            // No null check here, so a null message fails on the IdMessage access.
            return GetErrorCount(message.IdMessage);
        }

        #endregion
    }
}
