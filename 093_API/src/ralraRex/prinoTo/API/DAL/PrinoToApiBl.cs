/*
 * Carries out the API's database work over SqlClient. On the write side, EntityToXml turns a model
 * into XML, then SaveIntegrationMessage or PerformSessionOperation picks a stored procedure and
 * its parameters, and ExecuteWithMessages runs it, turning the returned rows and any SQL error
 * into a PrinoToApiResponse. The read side queries by parameter and builds results directly;
 * GetSyncData fills arbitrary entity types through MapRecord, which matches columns to properties
 * with the same case-insensitive Value lookup the message reader uses. The two timeout properties
 * affect only the procedures run through ExecuteWithMessages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using ralraRex.CommonEx;
using ralraRex.prinoTo.API.Models;

namespace ralraRex.prinoTo.API.DAL
{
    /// <summary>
    /// Работа API с базой: интеграционные сообщения и сессии, состояние накладных и товаров,
    /// выгрузка справочников на кассу, поиск пользователя. Каждый вызов открывает свое соединение.
    /// </summary>
    public class PrinoToApiBl
    {
        /// <summary>
        /// Seconds, as SqlCommand.CommandTimeout expects; used only by SaveIntegrationMessage, and
        /// must be set before that call.
        /// </summary>
        public int IntegrationMessageCommandTimeout { get; set; } = 30;

        /// <summary>
        /// Seconds; applies to both the open and the close procedure.
        /// </summary>
        public int SessionOperationCommandTimeout { get; set; } = 30;

        /// <summary>
        /// Сериализует сущность (или список) в XML; список T дает корень ArrayOfT
        /// </summary>
        protected string EntityToXml<T>(T entity)
        {
            // StringWriter reports UTF-16, so the XML declaration says utf-16, which matches the
            // nvarchar parameter the text is later sent in.
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, entity);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Передает XML-сообщение в очередь интеграционных сообщений. Сообщения, которые вернула процедура,
        /// попадают в ответ; ответ успешен, если среди них нет критических.
        /// </summary>
        protected PrinoToApiResponse SaveIntegrationMessage(IntegrationSystem sourceSystem, IntegrationSystem destSystem, IntegrationEntity entityType, string xml)
        {
            // There is no try/finally here, so an exception other than SqlException skips the
            // FINISH line.
            Logger.Info($"START [SaveIntegrationMessage] sourceSystem: {sourceSystem}; destSystem: {destSystem}; entityType: {entityType}");

            var response = ExecuteWithMessages("USP_INTEGRATION_MESSAGE_SAVE", IntegrationMessageCommandTimeout, command =>
            {
                command.Parameters.AddWithValue("@SOURCE_SYSTEM", sourceSystem.ToString());
                command.Parameters.AddWithValue("@DEST_SYSTEM", destSystem.ToString());
                command.Parameters.AddWithValue("@ENTITY_TYPE", entityType.ToString());
                // Size -1 declares nvarchar(max), so a long message is sent whole instead of being
                // sized from the value.
                command.Parameters.Add("@MESSAGE", SqlDbType.NVarChar, -1).Value = xml;
            });

            Logger.Info($"FINISH [SaveIntegrationMessage] sourceSystem: {sourceSystem}; destSystem: {destSystem}; entityType: {entityType}");
            return response;
        }

        /// <summary>
        /// Открывает или закрывает интеграционную сессию между системами
        /// </summary>
        protected PrinoToApiResponse PerformSessionOperation(SessionOperation operation, IntegrationSystem sourceSystem, IntegrationSystem destSystem, IntegrationType integrationType)
        {
            Logger.Info($"START [{operation}Session] sourceSystem: {sourceSystem}; destSystem: {destSystem}; integrationType: {integrationType}");

            // Every operation other than Open runs the close procedure.
            var procedure = operation == SessionOperation.Open ? "USP_INTEGRATION_SESSION_OPEN" : "USP_INTEGRATION_SESSION_CLOSE";
            var response = ExecuteWithMessages(procedure, SessionOperationCommandTimeout, command =>
            {
                command.Parameters.AddWithValue("@SOURCE_SYSTEM", sourceSystem.ToString());
                command.Parameters.AddWithValue("@DEST_SYSTEM", destSystem.ToString());
                command.Parameters.AddWithValue("@INTEGRATION_TYPE", integrationType.ToString());
            });

            Logger.Info($"FINISH [{operation}Session] sourceSystem: {sourceSystem}; destSystem: {destSystem}; integrationType: {integrationType}");
            return response;
        }

        /// <summary>
        /// Выполняет процедуру и собирает сообщения из ее выборки (CODE, MESSAGE, ITEM_ID, ITEM_GUID, MESSAGE_TYPE, IS_CRITICAL).
        /// Ошибка SQL становится критическим сообщением, остальные исключения уходят вызывающему.
        /// </summary>
        private PrinoToApiResponse ExecuteWithMessages(string procedure, int commandTimeout, Action<SqlCommand> setParameters)
        {
            var messages = new List<PrinoToApiMessage>();
            try
            {
                using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                using (var command = new SqlCommand(procedure, connection) { CommandType = CommandType.StoredProcedure, CommandTimeout = commandTimeout })
                {
                    setParameters(command);
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        // Each row of the first result set becomes one message; any further result
                        // sets are not read.
                        while (reader.Read())
                            messages.Add(ReadMessage(reader));
                    }
                }
            }
            catch (SqlException exception)
            {
                // Because the list lives outside the try, rows read before the error stay in it,
                // and the error is added as one more critical entry carrying the SQL error number,
                // item id 0 and an empty guid.
                messages.Add(new PrinoToApiMessage(exception.Number, exception.Message, 0, string.Empty, EEFarmaApiMessage.Error, true));
            }

            // Warnings are logged at error level as well; only Information messages are left out
            // of the log.
            foreach (var message in messages.Where(m => m.MessageType != MessageType.Information))
            {
                Logger.Error($"ERROR [{message.Code}] \"{message.Message}\"; ItemId: \"{message.ItemId}\"; ItemGuid: \"{message.ItemGuid}\"; IsCritical: {message.IsCritical}");
            }

            // Success depends only on IsCritical: an empty result gives true, and one non-critical
            // warning also gives true, with the warning kept in Messages.
            var response = new PrinoToApiResponse(!messages.Any(m => m.IsCritical));
            response.Messages.AddRange(messages);
            return response;
        }

        private static PrinoToApiMessage ReadMessage(IDataRecord record)
        {
            MessageType messageType;
            // Parsing ignores case, so "information" matches; a missing, NULL or unknown value
            // becomes Error. A numeric string also parses, even if no member has that number.
            if (!Enum.TryParse(Convert.ToString(Value(record, "MESSAGE_TYPE")), true, out messageType))
                messageType = MessageType.Error;

            // Absent or NULL columns fall back: CODE and ITEM_ID to 0, IS_CRITICAL to false, and
            // MESSAGE and ITEM_GUID to an empty string, since Convert.ToString returns empty for
            // null.
            return new PrinoToApiMessage(
                Convert.ToInt32(Value(record, "CODE") ?? 0),
                Convert.ToString(Value(record, "MESSAGE")),
                Convert.ToInt32(Value(record, "ITEM_ID") ?? 0),
                Convert.ToString(Value(record, "ITEM_GUID")),
                messageType,
                Convert.ToBoolean(Value(record, "IS_CRITICAL") ?? false));
        }

        private static object Value(IDataRecord record, string name)
        {
            // Linear, case-insensitive search on each call; when two columns share a name the
            // first one wins, and a missing column and a DB NULL both yield null.
            for (var i = 0; i < record.FieldCount; i++)
            {
                if (string.Equals(record.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return record.IsDBNull(i) ? null : record.GetValue(i);
            }
            return null;
        }

        /// <summary>
        /// Состояние приходных накладных по входящему номеру и дате; ненайденная накладная возвращается без идентификатора
        /// </summary>
        public List<InvoiceStatus> GetInvoiceStatus(List<InvoiceSearchInfo> invoiceSearchInfoList)
        {
            // Both sides are cut to the date part, so a row stored at 10:30 matches a request for
            // midnight of the same day; with several matches only one row is read.
            const string query = @"
                SELECT TOP 1 i.ID_INVOICE_GLOBAL, i.DOCUMENT_STATE
                FROM dbo.INVOICE i
                WHERE i.INCOMING_NUMBER = @NUMBER AND CAST(i.INCOMING_DATE AS DATE) = CAST(@DATE AS DATE)";

            var result = new List<InvoiceStatus>();
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            {
                connection.Open();
                // One open connection serves every lookup, with a fresh command each time; the
                // result keeps the input's order and length, and a repeated entry is queried
                // again.
                foreach (var info in invoiceSearchInfoList)
                {
                    var status = new InvoiceStatus { Number = info.Number, Date = info.Date };
                    using (var command = new SqlCommand(query, connection))
                    {
                        // A null number goes out as DBNull, and under the default ANSI_NULLS
                        // setting "= NULL" matches no row, so such an entry comes back without an
                        // identifier.
                        command.Parameters.AddWithValue("@NUMBER", (object)info.Number ?? DBNull.Value);
                        command.Parameters.AddWithValue("@DATE", info.Date);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                status.IdInvoiceGlobal = reader.GetGuid(0);
                                // A NULL state column gives a null DocumentState, the same as an
                                // invoice that wasn't found.
                                status.DocumentState = reader.IsDBNull(1) ? null : reader.GetString(1);
                            }
                        }
                    }
                    result.Add(status);
                }
            }
            return result;
        }

        /// <summary>
        /// Для каждого идентификатора товара: есть ли такой товар в базе
        /// </summary>
        public List<GoodsStatus> CheckGoodsExist(List<Guid> goodsGuidList)
        {
            const string query = "SELECT COUNT(*) FROM dbo.GOODS WHERE ID_GOODS_GLOBAL = @ID_GOODS_GLOBAL";

            var result = new List<GoodsStatus>();
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            {
                connection.Open();
                foreach (var idGoods in goodsGuidList)
                {
                    using (var command = new SqlCommand(query, connection))
                    {
                        command.Parameters.AddWithValue("@ID_GOODS_GLOBAL", idGoods);
                        // One entry per input guid in input order, duplicates included; Exists is
                        // true for any count above zero.
                        result.Add(new GoodsStatus { IdGoodsGlobal = idGoods, Exists = Convert.ToInt32(command.ExecuteScalar()) > 0 });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Изменения справочника для кассы с отметки tickCount. Имя таблицы по умолчанию - имя типа,
        /// ключ - ID_{таблица}_GLOBAL типа UNIQUEIDENTIFIER. Колонки выборки ложатся в одноименные свойства TEntity.
        /// </summary>
        public List<TEntity> GetSyncData<TEntity>(int idCashRegister, int tickCount, bool prepare, string entityTypeName, string idFieldName, string idFieldType)
        {
            // Only null triggers a default, not an empty string. For example, TEntity named GOODS
            // with all three arguments null sends GOODS, ID_GOODS_GLOBAL and UNIQUEIDENTIFIER.
            entityTypeName = entityTypeName ?? typeof(TEntity).Name;
            idFieldName = idFieldName ?? $"ID_{entityTypeName}_GLOBAL";
            idFieldType = idFieldType ?? "UNIQUEIDENTIFIER";

            var result = new List<TEntity>();
            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            using (var command = new SqlCommand("USP_CASH_REGISTER_SYNC_DATA", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("@ID_CASH_REGISTER", idCashRegister);
                command.Parameters.AddWithValue("@TICK_COUNT", tickCount);
                command.Parameters.AddWithValue("@PREPARE", prepare);
                command.Parameters.AddWithValue("@ENTITY_TYPE_NAME", entityTypeName);
                command.Parameters.AddWithValue("@ID_FIELD_NAME", idFieldName);
                command.Parameters.AddWithValue("@ID_FIELD_TYPE", idFieldType);
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(MapRecord<TEntity>(reader));
                }
            }
            return result;
        }

        /// <summary>
        /// Заполняет новый объект значениями колонок с теми же именами, что у его записываемых свойств
        /// </summary>
        protected static TEntity MapRecord<TEntity>(IDataRecord record)
        {
            // TEntity needs a public parameterless constructor, otherwise Activator throws before
            // any column is read.
            var entity = Activator.CreateInstance<TEntity>();
            // Only public, writable instance properties are filled; the reflection runs again for
            // every row.
            var properties = typeof(TEntity).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite);
            foreach (var property in properties)
            {
                var value = Value(record, property.Name);
                // A missing column or a NULL value leaves the property at its default.
                if (value == null)
                    continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // Nullable properties are set through their underlying type. For example, an int
                // column of 5 for a long? property goes through Convert.ChangeType and becomes 5L;
                // a value Convert can't change into the type throws.
                property.SetValue(entity, type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
            }
            return entity;
        }

        /// <summary>
        /// Пользователь, чей хеш пароля совпал с переданным; null, если такого нет
        /// </summary>
        public ApiUser GetUserByPasswordHash(string passwordHash)
        {
            // Only users whose DATE_DELETED is NULL are considered; a null hash goes out as DBNull
            // and matches no row under the default ANSI_NULLS setting.
            const string query = "SELECT TOP 1 NAME FROM dbo.META_USER WHERE PASSWORD_HASH = @PASSWORD_HASH AND DATE_DELETED IS NULL";

            using (var connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            using (var command = new SqlCommand(query, connection))
            {
                command.Parameters.AddWithValue("@PASSWORD_HASH", (object)passwordHash ?? DBNull.Value);
                connection.Open();
                var name = command.ExecuteScalar();
                // ExecuteScalar returns null when no row matches and DBNull when NAME is NULL;
                // both give a null user.
                return name == null || name == DBNull.Value ? null : new ApiUser { Name = (string)name };
            }
        }
    }
}
