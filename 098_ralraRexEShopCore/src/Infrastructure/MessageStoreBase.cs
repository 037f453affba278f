/*
 * Stores messages in SQL Server through Dapper: each message's header goes into a dbo.Messages
 * row, and a non-null payload goes into a dbo.MessageBlobs row as UTF-8 JSON. Save turns an
 * IMessage into a MessageDb and an optional MessageBlobDb, then SaveMessageDb inserts both in one
 * transaction. GetMessages streams the joined rows back, deserializes each payload into TPayload
 * and builds the message through a factory the caller supplies. The remaining methods read or set
 * the IsProcessed and IsSent flags and count failures against NodeConfiguration.MaxErrorCount.
 * Every method opens its own connection. The only state the methods share is the injected
 * dependencies and one JSON settings object, which is used for both writing and reading.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Dapper;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging;
using ralraRex.Messaging.Interfaces.Messages;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using NLog;
using Newtonsoft.Json;
using System.Data;

namespace ralraRex.EShop.Core.Infrastructure
{
    public class MessageStoreBase
    {
        /// <summary>
        /// Static, so a single logger serves every instance and every derived store.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(typeof(MessageStore).ExplainName());

        protected readonly IConnectionStringProvider ConnectionStringProvider;
        /// <summary>
        /// Used both to serialize in Save and to deserialize in GetMessages, so payloads are read
        /// back with the rules they were written with. Null values and default values are left out
        /// of the JSON. On read, such properties keep whatever the payload type's constructor gives
        /// them, and that constructor may be non-public.
        /// </summary>
        protected readonly JsonSerializerSettings JsonSettings;
        protected readonly INodeConfiguration NodeConfiguration;

        /// <summary>
        /// Both dependencies are required and are checked before any field is set. No connection is
        /// opened here; each data method opens its own.
        /// </summary>
        public MessageStoreBase(IConnectionStringProvider connectionStringProvider, INodeConfiguration nodeConfiguration)
        {
            if (connectionStringProvider == null)
                throw new ArgumentNullException("connectionStringProvider");
            if (nodeConfiguration == null)
                throw new ArgumentNullException("nodeConfiguration");
            NodeConfiguration = nodeConfiguration;
            ConnectionStringProvider = connectionStringProvider;
            
            JsonSettings = new JsonSerializerSettings()
            {
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Ignore,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Formatting = Formatting.None,
            };
        }

        #region Save                

        /// <summary>
        /// A null message is rejected before any conversion or database work.
        /// </summary>
        protected void Save(IMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            // The MessageDb constructor computes MessageType through GetMessageType. That throws
            // ArgumentOutOfRangeException for any message class it does not map, so such a message
            // fails here before any SQL runs.
            var messageDb = new MessageDb(message);
            MessageBlobDb blobDb = null;
            // When there is no payload, blobDb stays null and SaveMessageDb writes only the header
            // row.
            if (message.Payload != null)
            {
                var json = JsonConvert.SerializeObject(message.Payload, JsonSettings);
                // The blob is keyed by the same IdMessage as the header row and is tagged as JSON,
                // so readers can pair the two rows.
                blobDb = new MessageBlobDb(message.IdMessage, Encoding.UTF8.GetBytes(json), (int) BlobTypeEnum.Json);
            }
            SaveMessageDb(messageDb, blobDb);            
        }

        /// <summary>
        /// Mirrors the dbo.Messages columns. The parameterless constructor lets Dapper build
        /// instances when it maps query rows.
        /// </summary>
        protected class MessageDb
        {
            public MessageDb() { }

            /// <summary>
            /// Copies only the header fields from the message. IsProcessed, IsSent and ErrorCount
            /// keep their defaults of false, false and 0, so a fresh message is saved as
            /// unprocessed, unsent and error-free.
            /// </summary>
            public MessageDb(IMessage message)
            {
                if (message == null)
                    throw new ArgumentNullException("message");

                IdMessage = message.IdMessage;
                RespondedTo = message.RespondedTo;
                CorrelationId = message.CorrelationId;
                MessageType = GetMessageType(message);
                IdSender = message.IdSender;
                IsBroadcast = message.IsBroadcast;
                IdDestination = message.IdDestination;
                CreatedUtc = message.CreatedUtc;
                ExpiresUtc = message.ExpiresUtc;                
            }

            public Guid IdMessage { get; set; }
            public Guid? RespondedTo { get; set; }
            public string CorrelationId { get; set; }
            public int MessageType { get; set; }
            public string IdSender { get; set; }
            public bool IsBroadcast { get; set; }
            public string IdDestination { get; set; }
            public DateTime CreatedUtc { get; set; }
            public DateTime ExpiresUtc { get; set; }
            public bool IsProcessed { get; set; }

            public bool IsSent { get; set; }
            public int ErrorCount { get; set; }            
        }

        /// <summary>
        /// Mirrors a dbo.MessageBlobs row. Payload holds the raw bytes and BlobType says how to
        /// interpret them.
        /// </summary>
        protected class MessageBlobDb
        {
            public MessageBlobDb() { }

            public MessageBlobDb(Guid idMessage, byte[] payload, int blobType)
            {
                IdMessage = idMessage;
                Payload = payload;
                BlobType = blobType;
            }

            public Guid IdMessage { get; set; }
            public int BlobType { get; set; }
            public byte[] Payload { get; set; }
        }

        /// <summary>
        /// Virtual, so a derived store can change how the rows are persisted. The header row and
        /// the blob row share one connection and one transaction.
        /// </summary>
        protected virtual void SaveMessageDb(MessageDb messageDb, MessageBlobDb blobDb)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // The existence check makes saving an already stored IdMessage leave its
                        // header row untouched. ErrorCount is always written as the literal 0
                        // rather than taken from messageDb.
                        const string messageSql = @"
if not exists(select * from dbo.Messages where IdMessage = @IdMessage)
    insert into dbo.Messages (IdMessage, RespondedTo, CorrelationId, MessageType, IdSender, IsBroadcast, IdDestination, CreatedUtc, ExpiresUtc, IsProcessed, IsSent, ErrorCount) 
    values (@IdMessage, @RespondedTo, @CorrelationId, @MessageType, @IdSender, @IsBroadcast, @IdDestination, @CreatedUtc, @ExpiresUtc, @IsProcessed, @IsSent, 0)";
                        connection.Execute(messageSql,
                                           new
                                           {
                                               messageDb.IdMessage,
                                               messageDb.RespondedTo,
                                               messageDb.CorrelationId,
                                               messageDb.MessageType,
                                               messageDb.IdSender,
                                               messageDb.IsBroadcast,
                                               messageDb.IdDestination,
                                               messageDb.CreatedUtc,
                                               messageDb.ExpiresUtc,
                                               messageDb.IsProcessed,
                                               messageDb.IsSent
                                           },
                                           transaction);
                        
                        // The blob insert runs whenever a blob is supplied, inside the same
                        // transaction as the header.
                        if (blobDb != null)
                        {
                            const string blobSql = @"insert into dbo.MessageBlobs (IdMessage, Payload, BlobType) values (@IdMessage, @Payload, @BlobType)";
                            connection.Execute(blobSql, new {blobDb.IdMessage, blobDb.Payload, blobDb.BlobType}, transaction);
                            
                        }

                        transaction.Commit();
                    }
                    catch
                    {
                        // Rolling back on any exception means the header and blob rows are
                        // committed together or not at all. The bare throw passes the original
                        // exception on to the caller.
                        transaction.Rollback();
                        throw;
                    }                    
                }
            }
        }

        #endregion

        #region Get        

        /// <summary>
        /// The caller's SQL must return the dbo.Messages columns first and the blob columns after
        /// them, starting at a second IdMessage column. Dapper splits each row at that column,
        /// giving the first part to MessageDb and the rest to MessageBlobDb. Because this is an
        /// iterator, no connection is opened until enumeration starts, and the connection stays
        /// open until enumeration ends or the enumerator is disposed.
        /// </summary>
        protected virtual IEnumerable<TMessage> GetMessages<TMessage, TPayload>(string sql, object parameter,
                                                                                Func<MessageDb, TPayload, TMessage> messageFactory,
                                                                                Action<MessageDb> onMessage = null)
            where TPayload : class
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                
                // When no parameter is given, the defaults supply @MessageType and @MaxErrorCount
                // for the SQL. For example, with TMessage as RemainsMessage, @MessageType is
                // (int)MessageTypes.RemainsMessage. Any TMessage outside the three mapped types
                // throws ArgumentOutOfRangeException on the first MoveNext.
                parameter = parameter ??
                    new {MessageType = GetMessageType(typeof (TMessage)), MaxErrorCount = NodeConfiguration.MaxErrorCount};

                var messages = connection.Query<MessageDb, MessageBlobDb, TMessage>(sql,
                                                                                    (db, blobDb) =>
                                                                                        {
                                                                                            // A null blobDb is only traced: the message is still
                                                                                            // built, and the factory receives a null payload.
                                                                                            if (blobDb == null)
                                                                                                Logger.Trace(
                                                                                                    "BlobDb is null, IdMessage '{0}'",
                                                                                                    db.IdMessage);
                                                                                            // When a blob row exists but its Payload is null, an
                                                                                            // error is logged first. The UTF-8 decode that
                                                                                            // follows then throws ArgumentNullException, which
                                                                                            // ends the enumeration.
                                                                                            if (blobDb != null &&
                                                                                                blobDb.Payload == null)
                                                                                                Logger.Error(
                                                                                                    "Payload is null, IdMessage '{0}'",
                                                                                                    db.IdMessage);
                                                                                            var json = blobDb != null
                                                                                                           ? Encoding.
                                                                                                                 UTF8.
                                                                                                                 GetString(
                                                                                                                     blobDb.
                                                                                                                         Payload)
                                                                                                           : null;
                                                                                            // The payload is deserialized with the same settings
                                                                                            // Save used and then cast to TPayload. TPayload is
                                                                                            // constrained to a reference type so that null can
                                                                                            // stand in for a missing blob.
                                                                                            var payload = blobDb != null
                                                                                                              ? (TPayload)
                                                                                                                JsonConvert
                                                                                                                    .
                                                                                                                    DeserializeObject(
                                                                                                                        json,
                                                                                                                        typeof (
                                                                                                                            TPayload),
                                                                                                                        JsonSettings)
                                                                                                              : null;                                                                                            
                                                                                            // onMessage runs after the factory for each row and
                                                                                            // receives the raw MessageDb, so the caller can act
                                                                                            // per row while the stream is still open.
                                                                                            var message = messageFactory(db, payload);
                                                                                            if (onMessage != null)
                                                                                                onMessage(db);
                                                                                            return message;
                                                                                        }, parameter, buffered: false, splitOn: "IdMessage");

                // Enumerating by hand inside the using keeps the connection open across each
                // yield, because buffered is false and rows are read from the live reader.
                // Disposing the outer enumerator early disposes this one and then the connection.
                using (IEnumerator<TMessage> messagesEnumerator = messages.GetEnumerator())
                    while (messagesEnumerator.MoveNext())
                        yield return messagesEnumerator.Current;
            }
        }

        /// <summary>
        /// Returns null when no row has this id; QueryFirstOrDefault supplies that default instead
        /// of throwing.
        /// </summary>
        protected MessageDb GetMessageDbById(Guid id)
        {
            const string sqlGetById = @"select * from dbo.Messages where IdMessage = @id";
            MessageDb message;
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                message = connection.QueryFirstOrDefault<MessageDb>(sqlGetById, new {id});
            }
            return message;
        }

        #endregion

        #region Check        

        /// <summary>
        /// Reads only the IdMessage column; a missing row gives a null Guid? and so false.
        /// </summary>
        protected virtual bool Exists(Guid idMessage)
        {
            Guid? guid;
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                guid = connection.Query<Guid?>(@"select IdMessage from dbo.Messages where IdMessage = @idMessage", new {idMessage}).FirstOrDefault();
            }
            return guid.HasValue;
        }        

        /// <summary>
        /// AND binds before OR, so this returns rows in two cases: the message itself is flagged
        /// IsProcessed, or any stored message has RespondedTo equal to this id. In the second case
        /// every row of m1 matches, and FirstOrDefault keeps only the first. For example, an
        /// unflagged request that already has a stored response counts as processed.
        /// </summary>
        protected virtual bool IsProcessed(Guid idMessage)
        {
            const string sql = @"
select 1
from dbo.Messages m1
where IsProcessed = 1 and IdMessage = @idMessage
	or exists(select * from dbo.Messages m2 where m2.RespondedTo = @idMessage)
";            
            bool? isProcessed;
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                isProcessed = connection.Query<bool?>(sql, new {idMessage}).FirstOrDefault();                
            }
            // No matching row gives null, which is read as not processed.
            return isProcessed.HasValue && isProcessed.Value;
        }

        /// <summary>
        /// An unknown id matches no row, so the update silently changes nothing.
        /// </summary>
        protected virtual void MarkAsProcessed(Guid idMessage)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                connection.Execute(@"update dbo.Messages set IsProcessed = 1 where IdMessage = @idMessage", new {idMessage});
            }
        }

        /// <summary>
        /// Unlike IsProcessed, only the message's own IsSent flag counts here.
        /// </summary>
        protected virtual bool IsSent(Guid idMessage)
        {
            const string sql = @"select 1 from dbo.Messages m1 where IsSent = 1 and IdMessage = @idMessage";
            bool? isSent;
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                isSent = connection.Query<bool?>(sql, new {idMessage}).FirstOrDefault();
            }
            return isSent.HasValue && isSent.Value;
        }

        /// <summary>
        /// As with MarkAsProcessed, an unknown id is silently ignored.
        /// </summary>
        protected virtual void MarkAsSent(Guid idMessage)
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                connection.Execute(@"update dbo.Messages set IsSent = 1 where IdMessage = @idMessage", new {idMessage});
            }
        }

        /// <summary>
        /// The increment and the read-back go in one batch on one connection, so the count returned
        /// is the value just written. For an unknown id the select returns no rows and QueryFirst
        /// throws InvalidOperationException.
        /// </summary>
        protected virtual void MarkAsError(IMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                const string sql = @"
update dbo.Messages set ErrorCount = ErrorCount + 1 where IdMessage = @IdMessage;
select ErrorCount from dbo.Messages where IdMessage = @IdMessage";
                var errorCount = connection.QueryFirst<int>(sql, new {message.IdMessage});
                // With MaxErrorCount set to 3, the third failure logs a fatal entry. Each later
                // failure increments the count again and logs again, because nothing here stops
                // further attempts.
                if (errorCount >= NodeConfiguration.MaxErrorCount)
                    Logger.Fatal("Достигнуто максимальное количество ошибок ({0}) по сообщению {1}", errorCount, message);
            }
        }

        /// <summary>
        /// The comparison is &gt;=, so a count equal to the limit already counts as exceeded. For
        /// example, 3 errors with a limit of 3 returns true.
        /// </summary>
        protected virtual bool IsMaxErrorsExceeded(IMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            return GetErrorCount(message.IdMessage) >= NodeConfiguration.MaxErrorCount;
        }

        /// <summary>
        /// QueryFirst throws when the message does not exist, so callers such as
        /// IsMaxErrorsExceeded surface that exception rather than returning 0.
        /// </summary>
        protected virtual int GetErrorCount(Guid idMessage)
        {
            int errorCount;
            using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                errorCount = connection.QueryFirst<int>(@"select ErrorCount from dbo.Messages where IdMessage = @Id", new {Id = idMessage});
            }
            return errorCount;
        }
        
        /// <summary>
        /// Uses the runtime type of the instance. Because the overload below compares types
        /// exactly, an instance of a class derived from a mapped message type is not matched.
        /// </summary>
        protected static int GetMessageType(object message)
        {            
            if (message == null) 
                throw new ArgumentNullException("message");

            return GetMessageType(message.GetType());
        }

        protected static int GetMessageType(Type type)
        {            
            if (type == null) 
                throw new ArgumentNullException("type");
            if (type == typeof(ReserveRequestMessage))
                return (int) MessageTypes.ReserveRequestMessage;
            if (type == typeof(ReserveResponseMessage))
                return (int)MessageTypes.ReserveResponseMessage;
            if (type == typeof(RemainsMessage))
                return (int) MessageTypes.RemainsMessage;
            
            // Any type other than the three compared above is rejected. This also stops Save, and
            // GetMessages with default parameters, for such types.
            throw new ArgumentOutOfRangeException();
        }
        #endregion               
    }
}
