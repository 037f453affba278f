/*
 * Persists remains data from each message. The message's remains are serialized to XML and passed
 * as the single Remains_data parameter of the stored procedure dbo.USP_SAVE_REMAINS, over a
 * connection opened and disposed for each message. Connection or procedure failures propagate as
 * exceptions; a completed call returns true.
 */
using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.EShop.Core.Models.Messages;
using ralraRex.EShop.Core.Models.Remains;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.Messaging.Interfaces.Handlers;

namespace ralraRex.EShop.Core.Handlers
    {
    public class MasterRemainsHandler : ISubscriber<RemainsMessage>
        {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public MasterRemainsHandler(IConnectionStringProvider connectionStringProvider)
            {
            if (connectionStringProvider == null)
                throw new ArgumentNullException("connectionStringProvider");

            _connectionStringProvider = connectionStringProvider;
            }

        public object Id { get; set; }

        /// <summary>
        /// The message is not null-checked, so a null message fails with an exception when its
        /// Remains are read.
        /// </summary>
        public bool HandleMessage(RemainsMessage message)
            {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
                {
                connection.OpenConnection();

                string xml = message.Remains.SerializeAsStoredProcParameter();

                connection.Execute(
                    "dbo.USP_SAVE_REMAINS",
                    new { Remains_data = xml },
                    commandType: System.Data.CommandType.StoredProcedure);
                }

            return true;
            }

        /// <summary>
        /// Settable, unlike DeadRequestHandler's fixed Int32.MaxValue.
        /// </summary>
        public int Priority { get; set; }

        public override string ToString()
            {
            return string.Format("{0} ({1}, Priority {2})", GetType().Name, Id, Priority);
            }
        }
    }
