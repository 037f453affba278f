/*
 * Exchanges operational offers and supplier offers with the remote contract service, using a
 * timestamp kept in dbo.LWEB_EXCHANGE_STATE. OperationalOfferImport.Import reads that timestamp,
 * requests records newer than it, validates the answer and passes the whole result, serialized, to
 * a stored procedure. CheckOperationalOfferPerform goes the other way: it loads performance rows
 * from the database, sends them with their largest LastTs, and stores that timestamp only after an
 * OK reply. SupplierOfferImport repeats the read-timestamp, request, validate and save sequence
 * for supplier offers. Each database step opens its own SqlConnection from
 * ConnectionStringProvider.Current, and the classes share nothing but the remote service given to
 * their constructors.
 */
using Dapper;
using ralraRex.DownloadManager.Common.Lgota.Validation;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace ralraRex.DownloadManager.Common.Lgota
{
    /// <summary>
    /// Import pulls operational agreements from the service into the database, and
    /// CheckOperationalOfferPerform pushes their performance data back.
    /// </summary>
    internal class OperationalOfferImport
    {
        private readonly RemoteLgotaContractService _remote;
        /// <summary>
        /// CODE of the dbo.LWEB_EXCHANGE_STATE row whose TS column holds the last operational
        /// request timestamp; LoadLastTimestamps builds its query from it.
        /// </summary>
        private const string TsCode = "EX2_OPERATIONAL_REQUEST";

        public OperationalOfferImport(RemoteLgotaContractService remote)
        {
            if (remote == null)
            {
                throw new ArgumentNullException("remote");
            }

            _remote = remote;
        }

        /// <summary>
        /// Синхронизация операционных заявок
        /// </summary>
        /// <returns>Строка статуса/ошибки заполнения</returns>
        public string Import(string clientId)
        {
            // Both null and empty ids are rejected here, while SupplierOfferImport.Import rejects
            // only null.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new ArgumentNullException("clientId");
            }

            // получаем текущий TS. 
            var currentTS = LoadLastTimestamps();

            // If the state table has no row for TsCode, QuerySingleOrDefault<long> yields 0, so
            // the request is sent with timestamp 0.
            var responce = _remote.OperationalOfferAgreementRequest(clientId, currentTS);

            // With no agreements in the answer, nothing is validated or saved and the stored
            // timestamp stays as it was.
            if (responce.OperationalOfferAgreements != null && responce.OperationalOfferAgreements.Length > 0)
            {
                var validator = new LgotaOperationalRequestValidation();
                // The validator receives the timestamp read before the request along with the
                // response, and its Message becomes the return value.
                validator.ValidateObject(responce, currentTS);
                // Saving comes after validation, so the stored procedure receives the response in
                // the state the validator left it.
                SaveResponse(responce);
                return validator.Message;
            }

            // This returns null, whereas CheckOperationalOfferPerform and
            // SupplierOfferImport.Import return an empty string when there is nothing to report.
            return null;
        }

        /// <summary>
        /// Синхронизация данных об исполнении операционных заявок
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns>Строка статуса/ошибки заполнения</returns>
        public string CheckOperationalOfferPerform(string clientId)
        {
            var newPerforms = GetOperationalOfferPerform();
            string message = "";
            if (newPerforms.Length > 0)
            {
                // Max throws on an empty sequence, which the Length check above prevents; rows
                // with LastTs 5, 9 and 7 give correctLT 9, and that value is sent with the batch
                // and later stored.
                var correctLT = newPerforms.Max(x => x.LastTs);
                // Only the item id, converted from Guid to string, and the two quantities are
                // sent; each row's LastTs is represented only through correctLT.
                var map = newPerforms.Select(x => new OperationalOfferAgreementDelivery()
                {
                    IdOperationalOfferAgreementItem = x.IdOperationalOfferAgreementItem.ToString(),
                    QuantityFact = x.QuantityFact,
                    QuantityRes = x.QuantityRes
                }).ToArray();
                var responce = _remote.OperationalOfferAgreementPerform(clientId, correctLT, map);
                // Any status other than FATAL produces the count message, but only OK leads to the
                // timestamp update below.
                message = responce.Status == "FATAL" ?
                    string.Format("Ошибка при передаче данных об исполнении оперативных заявок: {0}", responce.ErrorMsg) :
                      string.Format("Успешно передано {0} записей об исполнении ооперативных заявок", newPerforms.Length);
                if (responce.Status == "OK")
                {
                    using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
                    {
                        connection.OpenConnection();
                        // correctLT is passed as Timestamps only after an OK reply, so after a
                        // FATAL or any other status this procedure is not called.
                        connection.Execute("dbo.USP_LGOTA_UPDATE_OPERATIONAL_OFFER_PERFORM_TS",
                            new { Timestamps = correctLT }, commandType: CommandType.StoredProcedure);
                    }
                }
            }

            // Empty string when the database returned no performance rows.
            return message;
        }

        /// <summary>
        /// Загружает из БД таймстемп с сервера
        /// </summary>
        /// <returns></returns>
        private long LoadLastTimestamps()
        {
            // The query text is built from the TsCode constant alone, not from caller input.
            string query = string.Format("SELECT TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = '{0}'",
                TsCode);

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                // QuerySingleOrDefault gives 0 when no row matches and throws when more than one
                // row matches the code.
                long timestamps =
                    connection.QuerySingleOrDefault<long>(query);

                return timestamps;
            }
        }

        /// <summary>
        /// Загружает данные об исполнении операционных заявок
        /// </summary>
        private TransferOfferAgreementDelivery[] GetOperationalOfferPerform()
        {
            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                // Dapper maps the procedure's columns to TransferOfferAgreementDelivery properties
                // by name, and ToArray gives the caller an array for the Length check and Max.
                var result = connection.Query<TransferOfferAgreementDelivery>(
                    "dbo.USP_LGOTA_GET_OPERATIONAL_OFFER_PERFORM",
                    commandType: CommandType.StoredProcedure).ToArray();

                return result;
            }
        }

        /// <summary>
        /// Sends the complete response, serialized to one string, to the stored procedure as its
        /// ResultXml parameter.
        /// </summary>
        private void SaveResponse(OperationalOfferAgreementResult response)
        {
            var xmlParameter = ToXml(response);

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                connection.Execute(
                    "dbo.USP_LGOTA_EXCHANGE_OPERATIONAL_OFFER",
                    new { ResultXml = xmlParameter },
                    commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// The string produced by SerializeAsStoredProcParameter is what the procedure receives as
        /// ResultXml.
        /// </summary>
        private string ToXml(OperationalOfferAgreementResult response)
        {
            return response.SerializeAsStoredProcParameter();
        }
    }

    /// <summary>
    /// Row shape with delivery id, contractor id, income and outcome counts and a lot timestamp.
    /// </summary>
    internal class TransferAgreementPerform
    {
        public Guid ContractsDeliveryId { get; set; }
        public long ContractorId { get; set; }
        public int Income { get; set; }
        public int Outcome { get; set; }
        public long LotTimestamp { get; set; }
    }

    /// <summary>
    /// Представление TS для Operational request на импорт и выгрузку данных
    /// </summary>
    internal class OperationalRequestTimestamps
    {
        /// <summary>
        /// Nullable, so an absent timestamp stays distinct from zero.
        /// </summary>
        public int? TsOperationalRequest { get; set; }
    }

    /// <summary>
    /// Класс экспорта заявки поставщику
    /// </summary>
    internal class SupplierOfferImport
    {
        /// <summary>
        /// Same role as in OperationalOfferImport: the only source of supplier offers.
        /// </summary>
        private readonly RemoteLgotaContractService _remote;

        public SupplierOfferImport(RemoteLgotaContractService remote)
        {
            if (remote == null)
            {
                throw new ArgumentNullException("remote");
            }

            _remote = remote;
        }

        /// <summary>
        /// Синхронизация заявок поставщику
        /// </summary>
        /// <returns>Строка статуса/ошибки заполнения</returns>
        public string Import(string clientId)
        {
            // Only null is rejected; an empty clientId still reaches the service.
            if (clientId == null)
            {
                throw new ArgumentNullException("clientId");
            }

            // Read from the EX2_SUPPLIER_OFFER row, and 0 when that row is missing.
            long lastTsSupplier = LoadLastTimestamp();
            var responce = _remote.SupplierOfferRequest(clientId, lastTsSupplier);

            // Unlike OperationalOfferImport.Import, a null response is also checked here before
            // SupplierOffers is read.
            if (responce != null && responce.SupplierOffers != null && responce.SupplierOffers.Length > 0)
            {
                var validator = new LgotaSupplierOfferValidation();
                // Passed by ref, so the validator may replace the response object, and whatever
                // responce holds afterwards is what gets saved.
                validator.ValidateObject(ref responce, lastTsSupplier);
                // загружаем всегда, даже если есть ошибки, 
                // чтобы записать LT в базу.
                SaveResponse(responce);
                //  сообщение пользователю о нерассчитанных заявках.   

                if (!string.IsNullOrEmpty(validator.Message))
                {
                    // A validator message takes precedence over the success text.
                    return validator.Message;
                }

                return "Заявки поставщику импортированы успешно";
            }

            // Empty string when the service returned no supplier offers.
            return "";
        }

        /// <summary>
        /// Загружает заявки поставщику в БД
        /// </summary>
        /// <param name="response"></param>
        private void SaveResponse(SupplierOfferResult response)
        {
            // The whole response, serialized to one string, is the procedure's only parameter.
            var xmlParameter = ToXml(response);

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                connection.Execute(
                    "dbo.lgota_import_supplier_offer",
                    new { ResultXml = xmlParameter },
                    commandType: CommandType.StoredProcedure);
            }
        }

        private string ToXml(SupplierOfferResult response)
        {
            return response.SerializeAsStoredProcParameter();
        }

        private long LoadLastTimestamp()
        {
            string query = "select TS FROM dbo.LWEB_EXCHANGE_STATE WHERE CODE = 'EX2_SUPPLIER_OFFER'";

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();
                // 0 when no row exists; more than one row for the code throws.
                long timestamp = connection.QuerySingleOrDefault<long>(query);

                return timestamp;
            }
        }
    }

    /// <summary>
    /// Row returned by dbo.USP_LGOTA_GET_OPERATIONAL_OFFER_PERFORM; LastTs feeds the batch
    /// timestamp and the other three properties are sent to the service.
    /// </summary>
    internal class TransferOfferAgreementDelivery
    {
        public Guid IdOperationalOfferAgreementItem { get; set; }
        public int QuantityFact { get; set; }
        public int QuantityRes { get; set; }
        public long LastTs { get; set; }
    }
}
