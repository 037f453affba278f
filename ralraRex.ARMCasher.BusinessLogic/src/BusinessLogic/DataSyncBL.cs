using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Данные кассы, общие для рабочего места и получаемые с сервера: собственная организация
    /// (ContractorSelf) читается из серверной БД, когда сервер доступен, иначе из локальной.
    /// Напечатанные чеки кассы (PRINTED) выгружаются на сервер и отмечаются SAVE_SERVER.
    /// </summary>
    public class DataSyncBL
    {
        private const string ContractorSelfSql =
            "SELECT TOP 1 * FROM CONTRACTOR WHERE dbo.is_contractor_self(ID_CONTRACTOR) = 1 AND DATE_DELETED IS NULL";

        private const string UnsentChequesWhere = "DOCUMENT_STATE = 'PRINTED'";

        private static readonly DataSyncBL _instance = new DataSyncBL();

        /// <summary>Начало и конец выгрузки чеков.</summary>
        public event EventHandler SyncStarted;

        public event EventHandler SyncEnded;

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

        /// <summary>
        /// Выгружает на сервер напечатанные чеки кассы (только из idList, если он задан): чек со
        /// строками и оплатами сохраняется на сервере (USP_ARM_CHEQUE_SAVE), затем в БД кассы
        /// получает состояние SAVE_SERVER. Ошибка сервера прерывает выгрузку; невыгруженные чеки
        /// остаются PRINTED до следующего раза.
        /// </summary>
        public void SyncCheques(IList<Guid> idList)
        {
            OnSync(SyncStarted);
            try
            {
                CHEQUE_BL chequeBl = new CHEQUE_BL();
                foreach (Guid idChequeGlobal in ArmDb.Query<Guid>(ServerType.Local,
                             "SELECT ID_CHEQUE_GLOBAL FROM CHEQUE WHERE " + UnsentChequesWhere + " ORDER BY DATE_CHEQUE"))
                {
                    if (idList != null && !idList.Contains(idChequeGlobal))
                        continue;
                    CHEQUE cheque = chequeBl.LoadDepositCheque(idChequeGlobal, ServerType.Local, false);
                    if (cheque == null)
                        continue;
                    CHEQUE_BL.Save(cheque, ServerType.Server);
                    ArmDb.Execute(ServerType.Local,
                        "UPDATE CHEQUE SET DOCUMENT_STATE = 'SAVE_SERVER' WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal AND " + UnsentChequesWhere,
                        new { idChequeGlobal });
                }
            }
            finally
            {
                OnSync(SyncEnded);
            }
        }

        /// <summary>Число чеков смены, ещё не выгруженных на сервер (0 — все выгружены).</summary>
        public int ChequeCompare(Guid idCashSessionGlobal)
        {
            return ArmDb.Query<int>(ServerType.Local,
                "SELECT COUNT(*) FROM CHEQUE WHERE ID_CASH_SESSION_GLOBAL = @idCashSessionGlobal AND " + UnsentChequesWhere,
                new { idCashSessionGlobal })[0];
        }

        private void OnSync(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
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
