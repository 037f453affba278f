using System;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Данные кассы, общие для рабочего места и получаемые с сервера: собственная организация
    /// (ContractorSelf) читается из серверной БД, когда сервер доступен, иначе из локальной.
    /// </summary>
    public class DataSyncBL
    {
        private const string ContractorSelfSql =
            "SELECT TOP 1 ID_CONTRACTOR, ID_CONTRACTOR_GLOBAL, NAME, FULL_NAME, PREFIX, SUFFIX, INN, KPP, ADDRESS, PHONE " +
            "FROM CONTRACTOR WHERE dbo.is_contractor_self(ID_CONTRACTOR) = 1 AND DATE_DELETED IS NULL";

        private static readonly DataSyncBL _instance = new DataSyncBL();

        private readonly object _sync = new object();
        private ContractorSelf _contractorSelf;

        public static DataSyncBL Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Собственная организация; null — в БД её нет. Читается один раз и запоминается.
        /// </summary>
        public ContractorSelf ContractorSelf
        {
            get
            {
                lock (_sync)
                {
                    if (_contractorSelf == null)
                        _contractorSelf = LoadContractorSelf(DBUtils.IsOnline ? DBUtils.ConnectionString : AppConfigManager.LocalConnectionString);
                    return _contractorSelf;
                }
            }
        }

        /// <summary>
        /// Собственная организация, если её удалось прочитать; ошибка БД даёт null.
        /// </summary>
        public ContractorSelf TryContractorSelf
        {
            get
            {
                try
                {
                    return ContractorSelf;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>Забыть прочитанную организацию (перечитать после синхронизации).</summary>
        public void ResetContractorSelf()
        {
            lock (_sync)
                _contractorSelf = null;
        }

        private static ContractorSelf LoadContractorSelf(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(ContractorSelfSql, connection))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table.Rows.Count > 0 ? ContractorSelf.FromRow(table.Rows[0]) : null;
            }
        }
    }
}
