using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UnifiedReferenceBook.BusinessLogics
{
    /// <summary>
    /// Бизнес-логика единого справочника (ЕС): код аптеки для обмена, журнал сессий обмена
    /// (ES_SESSION_DS), создание товаров и классификатора по ЕС, привязка поставщика ЕС к
    /// контрагенту, несворачиваемые товары договоров. Менеджер загрузок (084) зовет отсюда
    /// CreateGoodsByEs.
    /// </summary>
    public class ES_BL
    {
        private static readonly ES_BL _instance = new ES_BL();

        private readonly DataService_BL _dataService = new DataService_BL();

        public static ES_BL Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Дата и время сервера БД.
        /// </summary>
        public DateTime GetServerDate()
        {
            return _dataService.GetServerDateTime();
        }

        /// <summary>
        /// Код аптеки для обмена с ЕС; пустая строка, если он не задан.
        /// </summary>
        public string GetEsContractorSelf()
        {
            object code = _dataService.ExecuteScalar("SELECT [DBO].FN_ES_CONTRACTOR_SELF()");
            return code == null || code == DBNull.Value ? string.Empty : code.ToString();
        }

        public void LogSessionExport(string state, int itemsCount, int errorsCount)
        {
            LogSession("EXPORT", state, itemsCount, errorsCount);
        }

        public void LogSessionImport(string state, int itemsCount, int errorsCount)
        {
            LogSession("IMPORT", state, itemsCount, errorsCount);
        }

        /// <summary>
        /// Записывает сессию обмена в ES_SESSION_DS со следующим номером сессии.
        /// </summary>
        private void LogSession(string direction, string state, int itemsCount, int errorsCount)
        {
            const string insert = @"INSERT INTO ES_SESSION_DS (GUID_SESSION_DS, CREATED_DATE, SESSION_NUMBER, SESSION_STATE, DIRECTION, MODEL_CHANGE, ITEMS_COUNT, ERRORS_COUNT)
SELECT @GUID_SESSION_DS, GETDATE(), ISNULL(MAX(SESSION_NUMBER), 0) + 1, @SESSION_STATE, @DIRECTION, @MODEL_CHANGE, @ITEMS_COUNT, @ERRORS_COUNT FROM ES_SESSION_DS";
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommand(insert, conn))
            {
                cmd.Parameters.Add("@GUID_SESSION_DS", SqlDbType.UniqueIdentifier).Value = Guid.NewGuid();
                cmd.Parameters.Add("@SESSION_STATE", SqlDbType.VarChar, 50).Value = state;
                cmd.Parameters.Add("@DIRECTION", SqlDbType.VarChar, 50).Value = direction;
                cmd.Parameters.Add("@MODEL_CHANGE", SqlDbType.VarChar, 50).Value = "DIFF";
                cmd.Parameters.Add("@ITEMS_COUNT", SqlDbType.BigInt).Value = itemsCount;
                cmd.Parameters.Add("@ERRORS_COUNT", SqlDbType.BigInt).Value = errorsCount;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Создание классификатора товаров по кодам товаров; возвращает сообщение процедуры.
        /// </summary>
        public string CreateGoodsClassifierByGoodsCode()
        {
            return RunWithMessage("USP_ES_CREATE_GOODS_CLASSIFIER_BY_GOODS_CODE", null);
        }

        /// <summary>
        /// Привязка поставщика ЕС к контрагенту.
        /// </summary>
        public void EsSupplierBind(Guid idContractorGlobal, Guid guidEsSupplier)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommand("USP_ES_SUPPLIER_BIND", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ID_CONTRACTOR_GLOBAL", SqlDbType.UniqueIdentifier).Value = idContractorGlobal;
                cmd.Parameters.Add("@GUID_ES", SqlDbType.UniqueIdentifier).Value = guidEsSupplier;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Несворачиваемые товары договоров ЕС, по договору, записи ЕС и товару (ID_CONTRACTS_GLOBAL,
        /// CONTRACTS_NAME, ID_NEW_GLOBAL, ES_NAME, ID_GOODS, ID_GOODS_GLOBAL, GOODS_NAME).
        /// includeGoods отбирает строки у вызывающего; процедура отдает все.
        /// </summary>
        public DataRowCollection EsGoodsNotCollapse(IEnumerable<Guid> includeGoods)
        {
            DataSet ds = _dataService.Execute("EXEC USP_ES_GOODS_NOT_COLLAPSE");
            if (ds == null || ds.Tables.Count < 1)
                return null;
            return ds.Tables[0].Rows;
        }

        /// <summary>
        /// Создание товаров по всем записям ЕС, для которых товара нет.
        /// </summary>
        public string CreateGoodsByEs()
        {
            return RunWithMessage("USP_CREATE_GOODS_BY_ES", null);
        }

        /// <summary>
        /// Создание товаров в справочнике по ЭС. Empty ids are skipped; when every id is empty
        /// nothing is sent. The procedure's message is returned, and shown only when showMessage
        /// is set (the download manager runs without a user). close is the reference-book form's
        /// flag: the procedure takes no such value.
        /// </summary>
        public string CreateGoodsByEs(Guid[] esGuids, bool close, bool showMessage = true)
        {
            var doc = new XmlDocument();
            var root = doc.AddNode("XML");
            var isEmpty = true;
            foreach (var esGuid in esGuids ?? new Guid[0])
            {
                if (esGuid == Guid.Empty)
                    continue;
                isEmpty = false;
                root.AddNode("GUID_ES", esGuid.ToString());
            }
            if (isEmpty)
                return string.Empty;

            var msg = RunWithMessage("USP_CREATE_GOODS_BY_ES", doc.InnerXml);
            if (showMessage && msg.Trim() != string.Empty)
                MessageBox.Show(msg, "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return msg;
        }

        /// <summary>
        /// Runs a procedure that reports in an output @MESSAGE; xmlData, when given, goes as @XML_DATA.
        /// </summary>
        private string RunWithMessage(string procedure, string xmlData)
        {
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            using (var cmd = new SqlCommand(procedure, conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandTimeout = 0;
                if (xmlData != null)
                    cmd.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlData;
                var message = cmd.Parameters.Add("@MESSAGE", SqlDbType.NVarChar, 4000);
                message.Direction = ParameterDirection.InputOutput;
                message.Value = DBNull.Value;
                conn.Open();
                cmd.ExecuteNonQuery();
                return message.Value == DBNull.Value ? string.Empty : Convert.ToString(message.Value);
            }
        }
    }
}
