/*
 * Reads replication settings from the database named by the app config's ConnectionString setting,
 * opening a short-lived connection for each query through Dapper. IsCO, QueuePrefix and
 * SelfGlobalCode cache their first result in static fields guarded by a validity flag, and
 * ResetCache clears those flags so the next read queries again. CurrentDBTS and the Rabbit
 * configuration are read afresh on every call. EsCollapseGoods runs a long stored procedure and
 * passes its info messages to a handler the caller supplies.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Xml;
using Dapper;
using ralraRex.Replication.Domain.Configuration;
using ralraRex.Replication.Domain.MetaData;

namespace ralraRex.Replication.Domain.DAL
{
    /// <summary>
    /// Данные для инициализации подключения к БД
    /// </summary>
    public static class DbAccessor
    {
        #region accessors Для APPCONFIG

        /// <summary>
        /// Re-read from AppSettings on every access; a missing key gives null, which PrinotoAppLock
        /// treats as having no connection.
        /// </summary>
        public static string ConnectionStringApp
        {
            get
            {
                return ConfigurationManager.AppSettings["ConnectionString"];
            }
        }

        #region IsCO

        private static bool isCO;

        private static bool isCO_Valid = false;

        /// <summary>
        /// The first access queries the database, and later ones return the stored bool until
        /// ResetCache clears isCO_Valid. If the query throws, the flag stays false and the next
        /// access tries again.
        /// </summary>
        public static bool IsCO
        {
            get
            {
                if (!isCO_Valid)
                {
                    isCO = GetIsCO();
                    isCO_Valid = true;
                }
                
                return isCO;
            }
        }

        private static bool GetIsCO()
        {
            bool retVal;
            using (SqlConnection lConn = new SqlConnection(ConnectionStringApp))
            {
                // ExecuteScalar takes the first column of the first row; Dapper opens the closed
                // connection itself for the call.
                retVal = lConn.ExecuteScalar<bool>("SELECT dbo.REPL_REPL_CONFIG_SELF_IS_CENTER()");
            }

            return retVal;
        }

        /// <summary>
        /// The plain negation of IsCO, so it shares that cache and its reset.
        /// </summary>
        public static bool IsAP => !IsCO;

        #endregion

        #region QueuePrefix
        
        private static string queuePrefix;

        private static bool queuePrefix_Valid = false;

        public static string QueuePrefix
        {
            get
            {
                if (!queuePrefix_Valid)
                {
                    queuePrefix = GetQueuePrefix();
                    queuePrefix_Valid = true;
                }
                return queuePrefix;
            }
        }

        private static string GetQueuePrefix()
        {
            string retVal;

            using (SqlConnection lConn = new SqlConnection(ConnectionStringApp))
            {
                // With no SYS_OPTION row for this code ExecuteScalar returns null, and that null
                // is cached like any other value.
                retVal = lConn.ExecuteScalar<string>("SELECT VALUE FROM DBO.SYS_OPTION WHERE CODE = 'REPL_QUEUE_PREFIX'");
            }
            return retVal;
        }

        #endregion

        #region SelfGlobalCode

        private static string selfGlobalCode;
        private static bool selfGlobalCode_Valid = false;

        public static string SelfGlobalCode
        {
            get
            {
                if (!selfGlobalCode_Valid)
                {
                    selfGlobalCode = GetSelfGlobalCode();
                    selfGlobalCode_Valid = true;
                }

                return selfGlobalCode;
            }
        }

        private static string GetSelfGlobalCode()
        {
            string retVal;

            using (SqlConnection lConn = new SqlConnection(ConnectionStringApp))
            {
                // If several rows have IS_SELF = 1, the first one returned wins; with none, null
                // is cached.
                retVal = lConn.ExecuteScalar<string>("SELECT GLOBAL_CODE FROM DBO.REPLICATION_CONFIG WHERE IS_SELF = 1");
            }
            return retVal;
        }


        #endregion

        #region CURRENT DBTS

        public static long CurrentDBTS
        {
            get
            {
                long lRetVal;
                using (SqlConnection lConn = new SqlConnection(ConnectionStringApp))
                {
                    lRetVal = lConn.ExecuteScalar<long>("select cast(@@dbts as bigint)");
                }
                return lRetVal;
            }
        }

        #endregion

        #region RabbitConfigurations

        public static SysOptionRabbitConfigurations LoadRabbitConfigFromSysOption()
        {
            string lXmlConfigraion;
            using (SqlConnection lConn = new SqlConnection(ConnectionStringApp))
            {
                // A missing row leaves this null, and LoadXml then throws, as it does on malformed
                // XML.
                lXmlConfigraion = lConn.ExecuteScalar<string>("SELECT value FROM SYS_OPTION WHERE CODE = 'RABBIT_CONFIGURATION'");
            }

            var xmlDoccument = new XmlDocument();

            xmlDoccument.LoadXml(lXmlConfigraion);

            // The cast throws InvalidCastException if the deserializer returns any other type.
            var options = (SysOptionRabbitConfigurations)ObjectXmlSerializer.FromXml(xmlDoccument, typeof(SysOptionRabbitConfigurations));

            return options;
        }

        #endregion

        #endregion

        /// <summary>
        /// Выполняется процедура усечения позиций и вывод инфо-сообщений по ходу процесса через событие
        /// </summary>
        /// <param name="aConnectionFireInfoMessage"></param>
        public static void EsCollapseGoods(SqlInfoMessageEventHandler aConnectionFireInfoMessage)
        {
            using (SqlConnection lConnection = new SqlConnection(ConnectionStringApp))
            {
                // With this set, user-level errors raised by the procedure arrive as InfoMessage
                // events instead of being thrown as exceptions.
                lConnection.FireInfoMessageEventOnUserErrors = true;
                lConnection.InfoMessage += aConnectionFireInfoMessage;
                // The timeout is 7200 seconds, two hours, against the usual default of 30.
                lConnection.Execute("USP_ES_DOCUMENTS_CHANGE", new DynamicParameters(), commandType: System.Data.CommandType.StoredProcedure, commandTimeout: 7200);
                // The detach runs only on normal return; if Execute throws, it is skipped, though
                // the using block still disposes the connection.
                lConnection.InfoMessage -= aConnectionFireInfoMessage;
            }
        }


        /// <summary>
        /// cleare all cache value in repl
        /// </summary>
        public static void ResetCache()
        {
            // Only the flags are cleared, so the old values stay in the fields until the next read
            // replaces them; the connection string and CurrentDBTS have no cache to reset.
            isCO_Valid = false;
            queuePrefix_Valid = false;
            selfGlobalCode_Valid = false;

        }
    }
}
