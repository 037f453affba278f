/*
 * Reads replication changes from SQL Server stored procedures and publishes them through
 * RabbitWriter as serialized batches. The constructor fills static state that every static send
 * method later reads: the Rabbit configurations, the send mode and the target code. An instance
 * must therefore be built before those methods run. Most send methods only list entity types. Each
 * type goes through GetChangesFromDB, which calls a per-type procedure with the last timestamp,
 * and then SendChanges, which retries SendChangesInternal, which splits the rows into messages of
 * at most 3000 entities. Per-contractor methods load the active contractors, build a routing key
 * from each GLOBAL_CODE and call contractor-scoped procedures, optionally in parallel.
 */
using NLog;
using ralraRex.Rabbit.Interfaces;
using System;
using System.Configuration;
using ralraRex.Replication.Domain.Configuration;
using ralraRex.Replication.Domain.DAL;
using ralraRex.Replication.Common;
using ralraRex.Replication.Domain;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Linq;
using ralraRex.Serialization;
using ralraRex.ChangeLog.Models;
using ralraRex.Rabbit.Configurations;
using ralraRex.ChangeLog.Rabbit;
using System.Threading;
using ralraRex.Replication.Domain.Service;
using System.Threading.Tasks;
using System.Diagnostics;

namespace ralraRex.Replication.Sender
{
    /// <summary>
    /// All state below is static, so constructing a second SenderManager replaces the configuration
    /// seen by the first one and by every static send method.
    /// </summary>
    public class SenderManager
    {
        protected static readonly Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// One shared serializer produces the Container of every message, including
        /// SendJsonAsEntity payloads, on all threads that send.
        /// </summary>
        private static readonly ZipSerializer Serializer = new ZipSerializer(new JsonSerializer(), Serialization.Models.CompressionMode.Deflate);
        /// <summary>
        /// Upper bound on entities per message: 7000 changed rows become three messages of 3000,
        /// 3000 and 1000 entities.
        /// </summary>
        private static readonly Int32 MessageEntityCount = 3000;

        /// <summary>
        /// Set only by the constructor. RMSingle makes the parameterless GetRoutingKey build a key
        /// for ToGlobalCode; any other value makes it return an empty string.
        /// </summary>
        protected static EReplicationRmType ReplicationRmType;
        protected static String ReplGlobalCode { get; set; }
        protected static String ToGlobalCode { get; set; }
        /// <summary>
        /// Broadcast configuration chosen by the constructor; SendJsonAsEntity also uses it as the
        /// base for its writer configuration.
        /// </summary>
        protected static IRabbitConfiguration ConfigAll;
        /// <summary>
        /// Always the SenderTarget configuration of the manager passed to the constructor.
        /// </summary>
        protected static IRabbitConfiguration ConfigTarget;
        /// <summary>
        /// Feature flags are read from here at send time rather than copied at construction:
        /// IsSendInvoice, IsSendSeries, IsSendCertificate, IsSendInterfirmMoving and
        /// IsPurgeGarronexMarketing. The error configuration used after the last failed retry also
        /// comes from here.
        /// </summary>
        protected static RabbitConfigurationManager RabbitConfigurationManager;

        /// <summary>
        /// Caches for the two retry settings; null means the app setting has not been read yet.
        /// </summary>
        protected static Int32? mNumberOfRetryAttemptsSending = null;
        protected static Int32? mTimeInSecondsBetweenRetriesAttemptsSending = null;

        /// <summary>
        /// Read once from app settings and then cached. A missing key converts to 0, and a
        /// non-numeric value throws inside the try and also becomes 0. Negative values are clamped
        /// to 0, so the result is never below 0. A value of 0 means SendChanges makes a single
        /// attempt with no retries.
        /// </summary>
        protected static Int32 NumberOfRetryAttemptsSending
        {
            get
            {
                if (!mNumberOfRetryAttemptsSending.HasValue)
                {
                    try
                    {
                        mNumberOfRetryAttemptsSending = Convert.ToInt32(ConfigurationManager.AppSettings["NumberOfRetryAttemptsSending"]);
                        if (mNumberOfRetryAttemptsSending < 0)
                            mNumberOfRetryAttemptsSending = 0;
                    }
                    catch
                    {
                        mNumberOfRetryAttemptsSending = 0;
                    }
                }

                return mNumberOfRetryAttemptsSending ?? 0;
            }
        }

        /// <summary>
        /// Parsed, clamped and cached by the same rules as NumberOfRetryAttemptsSending.
        /// SendChanges multiplies the result by 1000 for Thread.Sleep, so a setting of 5 gives a
        /// 5000 ms pause between attempts.
        /// </summary>
        protected static Int32 TimeInSecondsBetweenRetriesAttemptsSending
        {
            get
            {
                if (!mTimeInSecondsBetweenRetriesAttemptsSending.HasValue)
                {
                    try
                    {
                        mTimeInSecondsBetweenRetriesAttemptsSending = Convert.ToInt32(ConfigurationManager.AppSettings["TimeInSecondsBetweenRetriesAttemptsSending"]);
                        if (mTimeInSecondsBetweenRetriesAttemptsSending < 0)
                            mTimeInSecondsBetweenRetriesAttemptsSending = 0;
                    }
                    catch
                    {
                        mTimeInSecondsBetweenRetriesAttemptsSending = 0;
                    }
                }

                return mTimeInSecondsBetweenRetriesAttemptsSending ?? 0;
            }
        }

        /// <summary>
        /// Picks the broadcast configuration and send mode from DbAccessor.IsCO and the target
        /// code, and stores them in static fields. Reading the two retry properties for the log
        /// forces their app settings to be parsed and cached before any send.
        /// </summary>
        public SenderManager(RabbitConfigurationManager aRabbitConfigurationManager, String aToGlobalCode)
        {
            RabbitConfigurationManager = aRabbitConfigurationManager;

            Log.Info("SenderManager: NumberOfRetryAttemptsSending = {0}", NumberOfRetryAttemptsSending);
            Log.Info("SenderManager: TimeInSecondsBetweenRetriesAttemptsSending = {0}", TimeInSecondsBetweenRetriesAttemptsSending);

            ConfigTarget = aRabbitConfigurationManager.SenderTarget;
            Log.Info("Конфигурация ConfigTarget: ExchangeName = {0}", ConfigTarget.ExchangeName);

            // There are three outcomes. IsCO with no target gives SenderAll and RMSendAll. IsCO
            // with a target gives SenderTarget and RMSingle. Otherwise the Receiver configuration
            // is used with RMSendAll. ToGlobalCode is non-null only in the RMSingle case.
            if (DbAccessor.IsCO)
            {
                // IsNullOrEmpty treats an empty string like null, so "" also leads to broadcast
                // mode with no single recipient.
                if (String.IsNullOrEmpty(aToGlobalCode))
                {
                    ConfigAll = RabbitConfigurationManager.SenderAll;
                    ReplicationRmType = EReplicationRmType.RMSendAll;
                    ToGlobalCode = null;

                    Log.Info("Конфигурация ConfigAll: ЦО, не указан получатель, ExchangeName = {0}", ConfigAll.ExchangeName);
                }
                else
                {
                    ConfigAll = RabbitConfigurationManager.SenderTarget;
                    ReplicationRmType = EReplicationRmType.RMSingle;
                    ToGlobalCode = aToGlobalCode;

                    Log.Info("Конфигурация ConfigAll: ЦО, указан конкретный получатель {0}, ExchangeName = {1}", ToGlobalCode, ConfigAll.ExchangeName);
                }
            }
            else
            {
                ConfigAll = RabbitConfigurationManager.Receiver;
                ReplicationRmType = EReplicationRmType.RMSendAll;
                ToGlobalCode = null;

                Log.Info("Конфигурация ConfigAll: АП, ExchangeName = {0}", ConfigAll.ExchangeName);
            }
        }

        /// <summary>
        /// Each SendChanges call queries one entity type for changes since lastTS and publishes it
        /// before the next type starts. The listed order is therefore the order in which the types
        /// are written to the exchange, all under the same routing key.
        /// </summary>
        protected static void SendDctChangesLevel5(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: CONTRACTOR
            SendChanges<CONTRACTOR_GROUP>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CONTRACTOR_2_CONTRACTOR_GROUP>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CONTRACTOR_GROUP_KISG>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<STORE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: CONTRACTS
            SendChanges<CONTRACTS>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CONTRACTS_GOODS>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<GOS_CONTRACT>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// Same per-type query and publish pattern as the other level methods, here for the
        /// EMPLOYEE and CONTRACTOR groups.
        /// </summary>
        protected static void SendDctChangesLevel4(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: EMPLOYEE
            SendChanges<EMPLOYEE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: CONTRACTOR
            SendChanges<CONTRACTOR>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CONTRACTOR_ATTRIBUTES>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// Each type is fetched through its own dbo.repl2_GET_CHANGES_ procedure, named after the
        /// type, with the shared lastTS.
        /// </summary>
        protected static void SendDctChangesLevel3(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: BAR_CODE
            SendChanges<BAR_CODE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: GOODS
            SendChanges<REGISTER_PRICE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<GOODS_2_GROUP>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<GOODS_CLASSIFIER_2_GOODS>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<SCALING_RATIO>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: GOODS_CODE
            SendChanges<GOODS_CODE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: ES_DOCUMENT_GOODS
            // GetChangesFromDB maps ES_DOCUMENT_GOODS_ALL to the ES_DOCUMENT_GOODS table for the
            // existence check. It still calls dbo.repl2_GET_CHANGES_ES_DOCUMENT_GOODS_ALL for the
            // rows.
            SendChanges<ES_DOCUMENT_GOODS_ALL>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<ES_ES_2_GOODS>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// GOODS is written before GOODS_DESCRIPTION because the calls run one after another.
        /// </summary>
        protected static void SendDctChangesLevel2(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: GOODS_DESCRIPTION
            SendChanges<GOODS>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: GOODS_DESCRIPTION
            SendChanges<GOODS_DESCRIPTION>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// Single-type level; PRODUCER is skipped without error if its table is absent, because
        /// GetChangesFromDB returns null.
        /// </summary>
        protected static void SendDctChangesLevel1(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: GOODS_DESCRIPTION
            SendChanges<PRODUCER>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// The largest level. Each type is sent incrementally from lastTS except TAX_TYPE.
        /// </summary>
        protected static void SendDctChangesLevel0(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: GOODS_DESCRIPTION
            SendChanges<COUNTRY>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<SUBSTANCE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<GOODS_KIND>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: GOODS_2_GROUP
            SendChanges<FOLDER>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: GOODS_DESCRIPTION
            SendChanges<UNIT>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: GOODS
            // TAX_TYPE is always queried with timestamp 0 instead of the caller's lastTS, so its
            // result does not depend on how far earlier runs have advanced.
            SendChanges<TAX_TYPE>(0, routingKey, rabbitConfigTo);
            SendChanges<TRADE_NAME>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CURE_FORM>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<GOODS_GROUP>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<GOODS_CLASSIFIER>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<SYS_OPTION>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: LOT_REG_CERT
            SendChanges<REG_CERT>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: META_INTERFACE
            SendChanges<META_INTERFACE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: META_USER
            SendChanges<META_USER>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: META_ROLE
            SendChanges<META_ROLE>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// Tombstone types for user-role links, roles and permissions are written before the live
        /// META_USER2ROLE and META_PERMISSION rows.
        /// </summary>
        protected static void SendDctChanges_META(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: META_ROLE
            SendChanges<META_USER2ROLE_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<META_ROLE_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<META_PERMISSION_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: META_ROLE
            SendChanges<META_USER2ROLE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<META_PERMISSION>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }

        /// <summary>
        /// Sends the pricing entity types in the listed order through the same per-type query and
        /// publish path. Each schema type is listed before its schema.
        /// </summary>
        protected static void SendPricing(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.Pricing.PRICING_ADPRICE_SCALE_TYPE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_ADPRICE_SCALE>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_CONDITION_PARAM>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_EXTREME_ADPRICE_SCHEMA_TYPE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_EXTREME_ADPRICE_SCHEMA>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_MIN_ADPRICE_SCHEMA_TYPE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_MIN_ADPRICE_SCHEMA>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_PRICE_CALC_SCHEMA_TYPE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_PRICE_CALC_SCHEMA>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_PRICE_CALC_SCHEMA_TYPE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_PRICE_CALC_ENTRY_FORMULA>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_ROUND_SCHEMA>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_ROUND_SCALE>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_CONDITION>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.Pricing.PRICING_CONDITION_IDS>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_PRICING_MODEL>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.Pricing.PRICING_LINKED_MODEL>(lastTS, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// LOT_MOVEMENT_TOMBSTONE is sent on every call. INVOICE_ITEM_TOMBSTONE is sent only while
        /// the shared configuration manager has IsSendInvoice set.
        /// </summary>
        protected void SendDocToAll(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: INVOICE
            SendChanges<LOT_MOVEMENT_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);

            if (RabbitConfigurationManager.IsSendInvoice)
            {
                SendChanges<INVOICE_ITEM_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            }
            #endregion
        }

        /// <summary>
        /// A null aGlobalCodeTarget sends to every active contractor, and a code limits the loop to
        /// contractors with that GLOBAL_CODE. Contractors are processed one after another, so an
        /// exception for one stops the rest. An empty result only writes a log line.
        /// </summary>
        protected void SendDocChanges(Int64 lastTS, String aGlobalCodeTarget, IRabbitConfiguration rabbitConfigTo)
        {
            var lActiveReplContractors = GetActiveReplContractors(aGlobalCodeTarget);
            if (lActiveReplContractors != null && lActiveReplContractors.Any())
            {
                foreach (var contractor in lActiveReplContractors)
                {
                    Log.Info("Отправка Адресных справочников/документов [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                    SendDocChanges_Internal(lastTS, contractor, rabbitConfigTo);
                }
            }
            else
            {
                Log.Info("Не найдены активные участники обмена."); 
            }

        }

        /// <summary>
        /// Unlike the per-type path, these procedures also take the contractor's global ID, so each
        /// contractor gets its own rows under a routing key built from its GLOBAL_CODE. No
        /// table-existence check is made here, and one connection serves every query in the method.
        /// </summary>
        private void SendDocChanges_Internal(Int64 lastTS, ReplContractor contractor, IRabbitConfiguration rabbitConfigTo)
        {
            using (var conn = new SqlConnection(DbAccessor.ConnectionStringApp))
            {
                String routingKey = GetRoutingKey(contractor.GLOBAL_CODE);

                #region Node: API
                Log.Info(String.Format("REPL2_GET_CHANGES_ES_DOCUMENT_GOODS_APi"));
                // Dapper's default buffered Query loads all rows before SendChanges runs, so a
                // retry inside SendChanges resends the same rows without querying again.
                var changes = conn.Query<ES_DOCUMENT_GOODS_APi>("dbo.REPL2_GET_CHANGES_ES_DOCUMENT_GOODS_APi",
                    new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                    commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_ES_DOCUMENT_GOODS_APi,
                    commandType: CommandType.StoredProcedure);
                SendChanges(changes, routingKey, rabbitConfigTo);
                #endregion

                #region Node: SERIES
                // Series and certificates are optional per the configuration flags. LOT and
                // LOT_MOVEMENT below are sent on every call.
                if (RabbitConfigurationManager.IsSendSeries)
                {
                    Log.Info(String.Format("REPL2_GET_CHANGES_SERIES_APi"));
                    var changes_SERIES = conn.Query<SERIES>("dbo.REPL2_GET_CHANGES_SERIES_APi",
                        new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                        commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_SERIES_APi,
                        commandType: CommandType.StoredProcedure);
                    SendChanges(changes_SERIES, routingKey, rabbitConfigTo);
                }
                #endregion

                #region Node: CERTIFICATE
                if (RabbitConfigurationManager.IsSendCertificate)
                {
                    Log.Info(String.Format("REPL2_GET_CHANGES_CERTIFICATE_APi"));
                    var changes_CERTIFICATE = conn.Query<CERTIFICATE>("dbo.REPL2_GET_CHANGES_CERTIFICATE_APi",
                        new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                        commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_CERTIFICATE_APi,
                        commandType: CommandType.StoredProcedure);
                    SendChanges(changes_CERTIFICATE, routingKey, rabbitConfigTo);
                }
                #endregion

                #region Node: LOT
                // LOT rows are queried and written before LOT_MOVEMENT rows for the same
                // contractor and timestamp.
                Log.Info(String.Format("repl2_GET_CHANGES_LOT_APi"));
                var changes_LOT = conn.Query<LOT>("dbo.repl2_GET_CHANGES_LOT_APi",
                    new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                    commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_LOT_APi,
                    commandType: CommandType.StoredProcedure);
                SendChanges(changes_LOT, routingKey, rabbitConfigTo);

                Log.Info(String.Format("repl2_GET_CHANGES_LOT_MOVEMENT_APi"));
                var changes_LOT_MOVEMENT = conn.Query<LOT_MOVEMENT>("dbo.repl2_GET_CHANGES_LOT_MOVEMENT_APi",
                    new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                    commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_LOT_MOVEMENT_APi,
                    commandType: CommandType.StoredProcedure);
                SendChanges(changes_LOT_MOVEMENT, routingKey, rabbitConfigTo);
                #endregion

                #region Node: API INVOICE
                // Invoices and their items are sent only when IsSendInvoice is set, with the
                // invoice headers written first and the items second.
                if (RabbitConfigurationManager.IsSendInvoice)
                {
                    Log.Info(String.Format("repl2_GET_CHANGES_INVOICE_APi"));
                    var changes_INVOICE = conn.Query<INVOICE>("dbo.repl2_GET_CHANGES_INVOICE_APi",
                        new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                        commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_INVOICE_APi,
                        commandType: CommandType.StoredProcedure);
                    SendChanges(changes_INVOICE, routingKey, rabbitConfigTo);

                    Log.Info(String.Format("repl2_GET_CHANGES_INVOICE_ITEM_APi"));
                    var changes_INVOICE_ITEM = conn.Query<INVOICE_ITEM>("dbo.repl2_GET_CHANGES_INVOICE_ITEM_APi",
                        new { Timestamp = lastTS, ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL },
                        commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_INVOICE_ITEM_APi,
                        commandType: CommandType.StoredProcedure);
                    SendChanges(changes_INVOICE_ITEM, routingKey, rabbitConfigTo);
                }
                #endregion
            }
        }

        /// <summary>
        /// A PurgeGarronexDeleted marker is published first as a one-element list, ahead of the
        /// incremental types. Key phrases and promotions are then sent in full, with timestamp 0,
        /// only when their SQL change functions report changes since lastTS.
        /// </summary>
        protected static void SendChangesGarronexMarketing_All(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges(new List<PurgeGarronexDeleted>() { new PurgeGarronexDeleted() }, routingKey, rabbitConfigTo);

            SendChanges<Domain.GARRONEX.GARRONEX_BONUS_UNIT>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.GARRONEX.GARRONEX_FACING_PLACE>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.GARRONEX.GARRONEX_COMPANY>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.GARRONEX.GARRONEX_DEPARTMENT>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.GARRONEX.GARRONEX_DEPARTMENT_MAP>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.GARRONEX.GARRONEX_DISTRIBUTOR>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.GARRONEX.GARRONEX_DISTRIBUTOR_MAP>(lastTS, routingKey, rabbitConfigTo);

            if (IsGarronexKeyPhraseChanged(lastTS))
            {
                SendChangesGarronexKeyPhrase(routingKey, rabbitConfigTo);
            }

            // When promotions changed, key phrases are also sent before the promotion reload, even
            // if IsGarronexKeyPhraseChanged returned false.
            if (IsGarronexPromotionChanged(lastTS))
            {
                SendChangesGarronexKeyPhrase(routingKey, rabbitConfigTo);
                SendChangesGarronexPromotion(routingKey, rabbitConfigTo);
            }
        }

        /// <summary>
        /// All three key phrase types use timestamp 0, so their query does not depend on lastTS.
        /// Types are written from the types table down to the goods links.
        /// </summary>
        protected static void SendChangesGarronexKeyPhrase(String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.GARRONEX.GARRONEX_MARKETING_KEY_PHRASE_TYPE>(0, routingKey, rabbitConfigTo);
            SendChanges<Domain.GARRONEX.GARRONEX_MARKETING_KEY_PHRASE>(0, routingKey, rabbitConfigTo);
            SendChanges<Domain.GARRONEX.GARRONEX_MARKETING_KEY_PHRASE_GOODS>(0, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// The PurgeGarronexPromotion marker is written before the three promotion sets on the same
        /// configuration and routing key. All three sets use timestamp 0.
        /// </summary>
        protected static void SendChangesGarronexPromotion(String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges(new List<PurgeGarronexPromotion>() { new PurgeGarronexPromotion() }, routingKey, rabbitConfigTo);

            SendChanges<Domain.GARRONEX.GARRONEX_PROMOTION>(0, routingKey, rabbitConfigTo);
            SendChanges<Domain.GARRONEX.GARRONEX_PROMOTION_ADDITION>(0, routingKey, rabbitConfigTo);
            SendChanges<Domain.GARRONEX.GARRONEX_PROMOTION_SUBSTITUTE>(0, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Checks once, across all contractors, whether marketing changed since lastTSMarketing,
        /// and fans out per contractor only then. With GarronexMarketing_Target_ThreadCount above
        /// 1, up to that many contractors run at once. A setting of 0 or 1, a missing setting or an
        /// invalid one runs them sequentially.
        /// </summary>
        protected static void SendChangesGarronexMarketing_Target(Int64 lastTSMarketing, String aGlobalCodeTarget, IRabbitConfiguration rabbitConfigTo)
        {
            if (IsGarronexMarketingChanged(lastTSMarketing))
            {
                var lActiveReplContractors = GetActiveReplContractors(aGlobalCodeTarget);

                if (lActiveReplContractors != null && lActiveReplContractors.Any())
                {
                    int lThreadCount = Get_GarronexMarketing_Target_ThreadCount();

                    if (lThreadCount > 1)
                    {
                        // Parallel workers share the static serializer, logger and configuration
                        // fields. An exception in any worker surfaces from Parallel.ForEach as an
                        // AggregateException once the loop stops.
                        Parallel.ForEach(lActiveReplContractors, new ParallelOptions { MaxDegreeOfParallelism = lThreadCount }, (contractor) =>
                        {
                            Log.Info("Отправка маркетинга ФД [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                            SendChangesGarronexMarketing_Target_Internal(lastTSMarketing, contractor, rabbitConfigTo);
                        });
                    }
                    else
                    {
                        foreach (var contractor in lActiveReplContractors)
                        {
                            Log.Info("Отправка маркетинга ФД [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                            SendChangesGarronexMarketing_Target_Internal(lastTSMarketing, contractor, rabbitConfigTo);
                        }
                    }
                }
                else
                {
                    Log.Info("Не найдены активные участники обмена.");
                }
            }
            else
            {
                Log.Info("Изменений маркетинга (поаптечно) не обнаружено.");
            }
        }

        /// <summary>
        /// Runs once per contractor, possibly on several threads at once. The timestamp is copied
        /// to a local so that the purge branch can reset it to 0 for this call only.
        /// </summary>
        private static void SendChangesGarronexMarketing_Target_Internal(Int64 lastTSMarketing, ReplContractor contractor, IRabbitConfiguration rabbitConfigTo)
        {
            String routingKey = GetRoutingKey(contractor.GLOBAL_CODE);

            Int64 lLocalLastTSMarketing = lastTSMarketing;

            String ObjectName = "REPL2_GET_CHANGES_GARRONEX_MARKETING";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                // With IsPurgeGarronexMarketing set, a purge marker is written first and the
                // procedure is then asked for this contractor's data with timestamp 0 instead of
                // lastTSMarketing.
                if (RabbitConfigurationManager.IsPurgeGarronexMarketing)
                {
                    SendChanges(new List<PurgeGarronexMarketing>() { new PurgeGarronexMarketing() }, routingKey, rabbitConfigTo);
                    lLocalLastTSMarketing = 0;
                }

                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    // Логируем ObjectName
                    Log.Info(String.Format("REPL2_GET_CHANGES_GARRONEX_MARKETING"));
                    // Dapper's GridReader returns result sets strictly in sequence. The nine Read
                    // calls must stay in this order and match the order in which the procedure
                    // returns its result sets, or rows map to the wrong types.
                    using (var lQueryMultiple = lSqlConnection.QueryMultiple("dbo.repl2_GET_CHANGES_GARRONEX_MARKETING",
                                new { ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL, TimeStamp = lLocalLastTSMarketing },
                                commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING,
                                commandType: CommandType.StoredProcedure))
                    {
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_CONTRACT>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_DISTRIBUTOR>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_DEPARTMENT>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_GOODS_PLAN>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_PLAN_CLASSIFIER>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_PLAN_DEPARTMENT>(), routingKey, rabbitConfigTo);
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_PRODUCT>(), routingKey, rabbitConfigTo);
                    }
                }
            }
            finally
            {
                // Runs in finally, so the elapsed time is logged even when the query or a send
                // throws.
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }

        /// <summary>
        /// Uses the same contractor fan-out and thread-count rule as the marketing target method,
        /// but without a global change check. Each contractor is checked individually inside the
        /// internal method.
        /// </summary>
        protected static void SendChangesGarronexCompensatedDiscount_Target(Int64 lastTS, String aGlobalCodeTarget, IRabbitConfiguration rabbitConfigTo)
        {
            var lActiveReplContractors = GetActiveReplContractors(aGlobalCodeTarget);

            if (lActiveReplContractors != null && lActiveReplContractors.Any())
            {
                int lThreadCount = Get_GarronexMarketing_Target_ThreadCount();

                if (lThreadCount > 1)
                {
                    Parallel.ForEach(lActiveReplContractors, new ParallelOptions { MaxDegreeOfParallelism = lThreadCount }, (contractor) =>
                    {
                        Log.Info("Отправка маркетинга ФД [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                        SendChangesGarronexCompensatedDiscount_Target_Internal(lastTS, contractor, rabbitConfigTo);
                    });
                }
                else
                {
                    foreach (var contractor in lActiveReplContractors)
                    {
                        Log.Info("Отправка маркетинга ФД [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                        SendChangesGarronexCompensatedDiscount_Target_Internal(lastTS, contractor, rabbitConfigTo);
                    }
                }
            }
            else
            {
                Log.Info("Не найдены активные участники обмена.");
            }
        }

        /// <summary>
        /// Sends the four discount result sets only when the per-contractor change function reports
        /// changes since lastTS. The procedure is then called with timestamp 0 and no
        /// commandTimeout, so the ADO.NET default of 30 seconds applies. The check and the query
        /// each use their own connection.
        /// </summary>
        private static void SendChangesGarronexCompensatedDiscount_Target_Internal(Int64 lastTS, ReplContractor contractor, IRabbitConfiguration rabbitConfigTo)
        {
            String ObjectName = "REPL2_GET_CHANGES_GARRONEX_COMPENSATED_DISCOUNT";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    String routingKey = GetRoutingKey(contractor.GLOBAL_CODE);

                    if (IsGarronexCompensatedDiscountChanged(contractor.ID_CONTRACTOR_GLOBAL, lastTS))
                    {
                        using (var lQueryMultiple = lSqlConnection.QueryMultiple("dbo.repl2_GET_CHANGES_GARRONEX_COMPENSATED_DISCOUNT",
                                    new { ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL, TimeStamp = 0 },
                                    commandType: CommandType.StoredProcedure))
                        {
                            SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_COMPENSATED_DISCOUNT>(), routingKey, ConfigTarget);
                            SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_COMPENSATED_DISCOUNT_PRODUCT>(), routingKey, ConfigTarget);
                            SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_COMPENSATED_DISCOUNT_MEMBER>(), routingKey, ConfigTarget);
                            SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_COMPENSATED_DISCOUNT_ITEM>(), routingKey, ConfigTarget);
                        }
                    }
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }



        /// <summary>
        /// Uses timestamp 0, so the goods priority type is always queried from the start regardless
        /// of earlier runs.
        /// </summary>
        protected static void SendChangesGarronexGoodsPriority(String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_GOODS_PRIORITY>(0, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Same parallel or sequential fan-out as the other target methods, with no change check.
        /// Every active contractor gets its own procedure call.
        /// </summary>
        protected static void SendChangesGarronexProductPhoto_Target(Int64 lastTS, String aGlobalCodeTarget, IRabbitConfiguration rabbitConfigTo)
        {
            var lActiveReplContractors = GetActiveReplContractors(aGlobalCodeTarget);

            if (lActiveReplContractors != null && lActiveReplContractors.Any())
            {
                int lThreadCount = Get_GarronexMarketing_Target_ThreadCount();

                if (lThreadCount > 1)
                {
                    Parallel.ForEach(lActiveReplContractors, new ParallelOptions { MaxDegreeOfParallelism = lThreadCount }, (contractor) =>
                    {
                        Log.Info("Отправка маркетинга ФД [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                        SendChangesGarronexProductPhoto_Target_Internal(lastTS, contractor, rabbitConfigTo);
                    });
                }
                else
                {
                    foreach (var contractor in lActiveReplContractors)
                    {
                        Log.Info("Отправка маркетинга ФД [GUID={0}, GLOBAL_CODE={1}]", contractor.ID_CONTRACTOR_GLOBAL, contractor.GLOBAL_CODE);
                        SendChangesGarronexProductPhoto_Target_Internal(lastTS, contractor, rabbitConfigTo);
                    }
                }
            }
            else
            {
                Log.Info("Не найдены активные участники обмена.");
            }
        }

        /// <summary>
        /// Passes the caller's lastTS, so this path is incremental. Only one result set is read
        /// from QueryMultiple.
        /// </summary>
        private static void SendChangesGarronexProductPhoto_Target_Internal(Int64 lastTS, ReplContractor contractor, IRabbitConfiguration rabbitConfigTo)
        {
            String ObjectName = "REPL2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    String routingKey = GetRoutingKey(contractor.GLOBAL_CODE);

                    // Логируем ObjectName
                    Log.Info(String.Format("REPL2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO"));
                    using (var lQueryMultiple = lSqlConnection.QueryMultiple("dbo.repl2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO",
                                new { ID_CONTRACTOR = contractor.ID_CONTRACTOR_GLOBAL, TimeStamp = lastTS },
                                commandTimeout:SenderSqlExternalConfig.Timeout_REPL2_GET_CHANGES_GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO,
                                commandType: CommandType.StoredProcedure))
                    {
                        SendChanges(lQueryMultiple.Read<Domain.GARRONEX.GARRONEX_MARKETING_EVENT_PRODUCT_PHOTO>(), routingKey, ConfigTarget);
                    }
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }

        #region DctChanges P_List, EShop
        /// <summary>
        /// Price list types are written before the wholesale bid types. Each type is its own query
        /// and its own group of messages.
        /// </summary>
        protected static void SendDctChangesPList(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.P_List.P_LIST_TYPE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.P_List.P_LIST>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.P_List.P_LIST_STORE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.P_List.P_LIST_GOODS_ITEM>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<Domain.P_List.WHOLESALE_BID>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.P_List.WHOLESALE_BID_ITEM>(lastTS, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Covers shop settings, regions, delivery points, orders, order items, status history and
        /// persons in the listed order.
        /// </summary>
        protected static void SendDctChangesEShop(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.EShop.ESHOP>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_REGIONS>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_DELIVERY_POINT>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_ORDER>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_ORDER_ITEM>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_ORDER_STATUS_HISTORY>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_PERSON>(lastTS, routingKey, rabbitConfigTo);
        }
        #endregion

        #region DocChanges EShop
        /// <summary>
        /// Sends only the order-related subset of the types in SendDctChangesEShop, in the same
        /// order.
        /// </summary>
        protected static void SendDocChangesEShop(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.EShop.ESHOP_ORDER>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_ORDER_ITEM>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<Domain.EShop.ESHOP_ORDER_STATUS_HISTORY>(lastTS, routingKey, rabbitConfigTo);
        }
        #endregion

        #region GOODS_CODE_LOG
        /// <summary>
        /// Single-type send, using the same per-type procedure path and timestamp.
        /// </summary>
        protected static void SendChangesGoodsCodeLog(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.GOODS_CODE_LOG>(lastTS, routingKey, rabbitConfigTo);
        }
        #endregion

        #region RegistryMZ
        /// <summary>
        /// Single-type send; the type is skipped quietly if its table does not exist.
        /// </summary>
        protected static void SendChangesRegistryMZ(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.REGISTRY_MZ>(lastTS, routingKey, rabbitConfigTo);
        }
        #endregion

        /// <summary>
        /// Entry point for table-driven types. GetChangesFromDB returns null when the table is
        /// absent, and SendChangesInternal treats null like an empty result.
        /// </summary>
        private static void SendChanges<T>(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<T>(GetChangesFromDB<T>(lastTS), routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Splits the rows into consecutive MessageEntityCount chunks with Skip/Take and writes
        /// each chunk as one LogRecord through a single RabbitWriter. For 7000 rows the first Take
        /// gives 3000 and skip becomes 3000. Skip(3000) then gives 3000 and skip becomes 6000.
        /// Skip(6000) gives 1000 and skip becomes 9000. Skip(9000) is empty, so the loop ends.
        /// </summary>
        private static void SendChangesInternal<T>(IEnumerable<T> entityList, String routingKey, IRabbitConfiguration config)
        {
            if (entityList != null && entityList.Any())
            {
                var type = typeof(T);
                // The packet count is computed in floating point and rounded up, so 3001 rows log
                // as 2 packets rather than 1.
                Log.Info($"Записей/пакетов к отправке: {entityList.Count()}/{Math.Ceiling(1.0 * entityList.Count() / MessageEntityCount)} [type={type.FullName}]");
                using (var writer = new RabbitWriter(config))
                {
                    var skip = MessageEntityCount;
                    var take = entityList.Take(MessageEntityCount);
                    while (take.Any())
                    {
                        Log.Debug($"Отправляем записи в очередь: {take.Count()}");
                        // TypeName is the full name of T for every chunk, so all messages from one
                        // call carry the same type name.
                        var data = new LogRecord
                        {
                            TypeName = type.FullName,
                            Container = Serializer.Serialize(take)
                        };

                        // A fresh token is created for each chunk and cancels 60 seconds after
                        // creation, so the time limit applies per write and not to the whole call.
                        var cts = new CancellationTokenSource(TimeSpan.FromSeconds(60d));
                        writer.Write(data, routingKey, cts.Token);

                        take = entityList.Skip(skip).Take(MessageEntityCount);
                        skip += MessageEntityCount;
                    }
                    Log.Debug("Записи успешно отправлены в очередь");
                }
            }
            else
            {
                Log.Debug("Изменений не обнаружено");
            }
        }

        /// <summary>
        /// Makes NumberOfRetryAttemptsSending + 1 attempts. With 2 retries, trySendCount starts at
        /// 3 and the failures log 3, 2 and 1, with a sleep between attempts. The third failure
        /// reports through ErrorSender and rethrows. Each retry resends the whole list from the
        /// first chunk, so chunks written before a failure are written again.
        /// </summary>
        private static void SendChanges<T>(IEnumerable<T> entityList, String routingKey, IRabbitConfiguration config)
        {
            Int32 trySendCount = NumberOfRetryAttemptsSending + 1;

            while (trySendCount > 0)
            {
                trySendCount--;

                try
                {
                    SendChangesInternal(entityList, routingKey, config);

                    break;
                }
                catch (Exception ex)
                {
                    Log.Error("trySendCount={0}", trySendCount + 1);
                    Log.Error(ex.ToString());

                    if (trySendCount == 0)
                    {
                        ErrorSender.SendException(ex, DbAccessor.SelfGlobalCode, RabbitConfigurationManager.ErrorConfig);
                        throw;
                    }
                }

                // Reached only after a failed attempt that still has attempts left, because
                // success breaks out and the last failure rethrows.
                System.Threading.Thread.Sleep(TimeInSecondsBetweenRetriesAttemptsSending * 1000);
            }
        }

        /// <summary>
        /// Unlike the retry settings, this value is read on every call and is not clamped. A
        /// missing key gives 0, a non-numeric value gives 0 and a negative value stays negative.
        /// Callers treat any value of 1 or less as sequential processing.
        /// </summary>
        protected static Int32 Get_GarronexMarketing_Target_ThreadCount()
        {
            Int32 lThreadCount = 0;
            try
            {
                lThreadCount = Convert.ToInt32(ConfigurationManager.AppSettings["GarronexMarketing_Target_ThreadCount"]);
            }
            catch
            {
                lThreadCount = 0;
            }

            return lThreadCount;
        }

        /// <summary>
        /// Calls a scalar SQL function with the timestamp and converts the result to Boolean. This
        /// check uses a configured timeout; the key phrase and promotion checks use the default.
        /// </summary>
        private static Boolean IsGarronexMarketingChanged(Int64 lastTSMarketing)
        {
            String ObjectName = "repl2_FN_IS_GARRONEX_MARKETING_CHANGED";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    // Логируем ObjectName
                    Log.Info(String.Format("repl2_FN_IS_GARRONEX_MARKETING_CHANGED"));
                    return lSqlConnection.ExecuteScalar<Boolean>("select dbo.repl2_FN_IS_GARRONEX_MARKETING_CHANGED(@ts)", new { ts = lastTSMarketing },
                        commandTimeout: SenderSqlExternalConfig.Timeout_REPL2_FN_IS_GARRONEX_MARKETING_CHANGED);
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }

        /// <summary>
        /// Same pattern as IsGarronexMarketingChanged, but without a commandTimeout.
        /// </summary>
        private static Boolean IsGarronexKeyPhraseChanged(Int64 lastTSMarketing)
        {
            String ObjectName = "repl2_FN_IS_GARRONEX_KEY_PHRASE_CHANGED";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    return lSqlConnection.ExecuteScalar<Boolean>("select dbo.repl2_FN_IS_GARRONEX_KEY_PHRASE_CHANGED(@ts)", new { ts = lastTSMarketing });
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }

        /// <summary>
        /// Same pattern again. A true result makes SendChangesGarronexMarketing_All resend the key
        /// phrases and reload the promotions.
        /// </summary>
        private static Boolean IsGarronexPromotionChanged(Int64 lastTSMarketing)
        {
            String ObjectName = "repl2_FN_IS_GARRONEX_PROMOTION_CHANGED";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    return lSqlConnection.ExecuteScalar<Boolean>("select dbo.repl2_FN_IS_GARRONEX_PROMOTION_CHANGED(@ts)", new { ts = lastTSMarketing });
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }

        /// <summary>
        /// Per-contractor check that passes both the contractor's global ID and the timestamp, so
        /// each contractor can get a different answer.
        /// </summary>
        private static Boolean IsGarronexCompensatedDiscountChanged(Guid idContractorGlobal, Int64 lastTSMarketing)
        {
            String ObjectName = "repl2_FN_IS_GARRONEX_COMPENSATED_DISCOUNT_CHANGED";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var lSqlConnection = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    return lSqlConnection.ExecuteScalar<Boolean>("select dbo.repl2_FN_IS_GARRONEX_COMPENSATED_DISCOUNT_CHANGED(@ID_CONTRACTOR, @ts)", new { ID_CONTRACTOR = idContractorGlobal, ts = lastTSMarketing });
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }
             
        /// <summary>
        /// REG_CERT is sent first, then the optional series and certificates, then LOT and
        /// LOT_MOVEMENT. This path uses the per-type procedures, not the contractor-scoped ones in
        /// SendDocChanges_Internal.
        /// </summary>
        protected static void SendLot(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: LOT_REG_CERT
            SendChanges<REG_CERT>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            if (RabbitConfigurationManager.IsSendSeries)
            {
                SendChanges<SERIES>(lastTS, routingKey, rabbitConfigTo);
            }
            if (RabbitConfigurationManager.IsSendCertificate)
            {
                SendChanges<CERTIFICATE>(lastTS, routingKey, rabbitConfigTo);
            }

            SendChanges<LOT>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<LOT_MOVEMENT>(lastTS, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Tombstone types and CASH_SESSION are written before the live cheque rows.
        /// PCX_CHEQUE_ITEM goes before PCX_CHEQUE, the reverse of the CHEQUE then CHEQUE_ITEM order
        /// above.
        /// </summary>
        protected static void SendCheque(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            #region Node: CHEQUE_TOMBSTONE
            SendChanges<CHEQUE_PAYMENT_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CHEQUE_ITEM_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CHEQUE_BUYER_INFO_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CHEQUE_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CASH_SESSION>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: CHEQUE
            SendChanges<CHEQUE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CHEQUE_ITEM>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<CHEQUE_ITEM_PROFIT>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: PCX_CHEQUE
            SendChanges<PCX_CHEQUE_ITEM>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<PCX_CHEQUE>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: CHEQUE_PAYMENT
            SendChanges<CHEQUE_PAYMENT>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: DISCOUNT2MAKE
            SendChanges<DISCOUNT2_MAKE_ITEM>(lastTS, routingKey, rabbitConfigTo);
            #endregion

            #region Node: CHEQUE_BUYER_INFO
            SendChanges<CHEQUE_BUYER_INFO>(lastTS, routingKey, rabbitConfigTo);
            #endregion
        }
        /// <summary>
        /// Returns without querying anything when IsSendInvoice is off. Otherwise invoice headers
        /// are sent before item tombstones and items.
        /// </summary>
        protected static void SendInvoice(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            if (!RabbitConfigurationManager.IsSendInvoice)
            {
                return;
            }

            SendChanges<INVOICE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<INVOICE_ITEM_TOMBSTONE>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<INVOICE_ITEM>(lastTS, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Nothing is sent when IsSendInterfirmMoving is off. When it is on, requests and movings
        /// always go out; ignoreAcceptRefusActs set to true stops before the acceptance and refusal
        /// acts.
        /// </summary>
        protected static void SendInterfirmMovings(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo, Boolean ignoreAcceptRefusActs)
        {
            if (!RabbitConfigurationManager.IsSendInterfirmMoving)
            {
                return;
            }

            SendChanges<MOVEMENT_REQUEST>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<MOVEMENT_REQUEST_ITEM>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<MOVEMENT_REQUEST_ITEM_LOT>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<INTERFIRM_MOVING>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<INTERFIRM_MOVING_ITEM>(lastTS, routingKey, rabbitConfigTo);

            if (ignoreAcceptRefusActs)
            {
                return;
            }

            SendChanges<INTERFIRM_MOVING_ACCEPTANCE_ACT>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>(lastTS, routingKey, rabbitConfigTo);

            SendChanges<INTERFIRM_MOVING_REFUSAL_ACT>(lastTS, routingKey, rabbitConfigTo);
            SendChanges<INTERFIRM_MOVING_REFUSAL_ACT_ITEM>(lastTS, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Single-type send for electronic document entities through the per-type procedure path.
        /// </summary>
        protected static void SendElectronicDocumentManagement(Int64 lastTS, String routingKey, IRabbitConfiguration rabbitConfigTo)
        {
            SendChanges<Domain.ElectronicDocumentManagement.EDM_DOCUMENT_ENTITY>(lastTS, routingKey, rabbitConfigTo);
        }

        /// <summary>
        /// Public path for an already-built JSON payload. It wraps the payload in a LogRecord with
        /// the caller's type name and writes it with a priority instead of a routing key. The
        /// writer configuration is built from the static ConfigAll and the given exchange name, so
        /// the constructor must have run first. There is no retry here, and the token cancels after
        /// 5 minutes.
        /// </summary>
        public static void SendJsonAsEntity(String json, String type, Byte priority, String exchangeName)
        {
            var logRecord = new LogRecord
            {
                TypeName = type,
                Container = Serializer.SerializeJson(json)
            };

            var config = new EmptyRabbitConfiguration(ConfigAll, exchangeName);
            using (var writer = new RabbitWriter(config))
            {
                var cts = new CancellationTokenSource(TimeSpan.FromMinutes(5d));
                writer.Write(logRecord, priority, cts.Token);
            }
        }

        /// <summary>
        /// Returns active, non-self rows from REPLICATION_CONFIG. The IsNull filter lets a null
        /// code match every row whose GLOBAL_CODE is not null, while a given code matches only
        /// equal rows. Rows with a NULL GLOBAL_CODE never match, because NULL = NULL is not true in
        /// SQL. Dapper's default buffering reads all rows before the connection is disposed.
        /// </summary>
        private static IEnumerable<ReplContractor> GetActiveReplContractors(String aGlobalCodeTargert)
        {
            String ObjectName = "REPLICATION_CONFIG";
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            try
            {
                using (var conn = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    Log.Info("Получаем список активных участников обмена");
                    return conn.Query<ReplContractor>(
@"SELECT
	                    ID_CONTRACTOR_GLOBAL,
	                    GLOBAL_CODE
                        FROM dbo.REPLICATION_CONFIG
                        WHERE 1=1
                            AND IS_ACTIVE = 1 
                            AND IS_SELF <> 1 
                            AND ID_CONTRACTOR_GLOBAL <> '00000000-0000-0000-0000-000000000000'
                            AND IsNull(@GLOBAL_CODE,GLOBAL_CODE)=GLOBAL_CODE"
                    , new { GLOBAL_CODE = aGlobalCodeTargert }
                    );
                }
            }
            finally
            {
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;
                // Логируем время выполнения
                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}", ObjectName, elapsedTicks);
            }
        }

        /// <summary>
        /// Built lazily on first use. It maps domain type names to the table name used by the
        /// existence check when the two differ.
        /// </summary>
        private static Dictionary<String, String> mCrossDomainItemToTableName;
        private static Dictionary<String, String> CrossDomainItemToTableName
        {
            get
            {
                if (mCrossDomainItemToTableName == null)
                {
                    mCrossDomainItemToTableName = new Dictionary<String, String>()
                    {
                        { "ES_DOCUMENT_GOODS_ALL", "ES_DOCUMENT_GOODS" },
                        { "ES_DOCUMENT_GOODS_APi", "ES_DOCUMENT_GOODS" },
                        { "ES_DOCUMENT_GOODS_BASE", "ES_DOCUMENT_GOODS" }
                    };
                }

                return mCrossDomainItemToTableName;
            }
        }

        /// <summary>
        /// Falls back to the type name itself, so only the three ES_DOCUMENT_GOODS variants are
        /// redirected; for example, GOODS stays GOODS.
        /// </summary>
        private static String GetTableNameByDomainItem(String DomainItemName)
        {
            if (!CrossDomainItemToTableName.ContainsKey(DomainItemName))
                return DomainItemName;

            return CrossDomainItemToTableName[DomainItemName];
        }


        private static IEnumerable<T> GetChangesFromDB<T>(Int64 lastTS)
        {
            var type = typeof(T);
            String TableName = GetTableNameByDomainItem(type.Name);

            #region время выполнения
            var lStopwatch = Stopwatch.StartNew(); // время выполнения
            Int32 lCountRows = 0;
            #endregion время выполнения
            try
            {
                using (var conn = new SqlConnection(DbAccessor.ConnectionStringApp))
                {
                    // object_id returns NULL for a missing object, which the CASE turns into 0 and
                    // therefore false.
                    bool lIsExists = conn.ExecuteScalar<Boolean>($"select case when object_id('dbo.{TableName}') is not null then 1 else 0 end");
                    if (!lIsExists)
                    {
                        Log.Debug("Таблица отсутствует в БД. Изменения не запрашиваем. [table={0}]", TableName);
                        return null;
                    }
                    else
                    {
                        Log.Info("Запрашиваем изменения [table={0}]", TableName);
                        var lResSet = conn.Query<T>($"dbo.repl2_GET_CHANGES_{type.Name}",
                            new { ts = lastTS }, 
                            commandTimeout: Defaults.SqlQueryTimeout,
                            commandType: CommandType.StoredProcedure);

                        #region время выполнения
                        // Dapper's buffered result is already materialised, so Count walks the
                        // loaded rows without running the procedure again.
                        lCountRows = lResSet.Count();
                        #endregion время выполнения

                        return lResSet;
                    }
                }
            }
            finally
            {
                #region время выполнения
                lStopwatch.Stop();
                Int64 elapsedTicks = lStopwatch.ElapsedMilliseconds;

                Log.Info("Объект: [{0}], Время выполнения запроса (мс): {1}, Записей: {2}", TableName, elapsedTicks, lCountRows);
                #endregion время выполнения
            }
        }


        /// <summary>
        /// Builds the key from the prefix plus the trimmed code, so a code of " 105 " with prefix P
        /// gives "P105". A null code throws on Trim.
        /// </summary>
        private static String GetRoutingKey(String globalCode)
        {
            String routingKey = DbAccessor.QueuePrefix + globalCode.Trim();
            Log.Debug("Сформированный ключ получателя [routing_key={0}]", routingKey);

            return routingKey;
        }

        /// <summary>
        /// Returns the single-recipient key only in RMSingle mode, where the constructor stored a
        /// non-empty ToGlobalCode. In broadcast mode callers get an empty routing key.
        /// </summary>
        protected static String GetRoutingKey()
        {
            if (ReplicationRmType == EReplicationRmType.RMSingle)
                return GetRoutingKey(ToGlobalCode);

            return String.Empty;
        }
    }
}
