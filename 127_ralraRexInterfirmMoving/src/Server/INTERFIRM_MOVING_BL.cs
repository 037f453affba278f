using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Бизнес-логика перемещения товаров между юр. лицами: загрузка, сохранение и пометка на
    /// удаление (то, что вызывает обработка заказов интернет-магазина).
    /// </summary>
    public class INTERFIRM_MOVING_BL
    {
        DataService_BL dataService;

        public INTERFIRM_MOVING_BL()
        {
            dataService = new DataService_BL();
        }

        private static bool? _kizInterfirmMovingWithoutScanSysOption;
        private static bool? _kizInterfirmMovingAcceptanceActAsInvoiceSysOption;

        /// <summary>
        /// Опция ИС МАРКИРОВКА: перемещение между юр. лицами без 2-х мерного сканирования (читается один раз).
        /// </summary>
        public static bool KizInterfirmMovingWithoutScanSysOption
        {
            get
            {
                if (_kizInterfirmMovingWithoutScanSysOption == null)
                    _kizInterfirmMovingWithoutScanSysOption = GetBoolSysOption("DBO.FN_SO_KIZ_INTERFIRM_MOVING_WITHOUT_SCAN()");
                return _kizInterfirmMovingWithoutScanSysOption.Value;
            }
        }

        /// <summary>
        /// Опция ИС МАРКИРОВКА: акт приема-передачи между юр. лицами принимается как приходная накладная
        /// (читается один раз, до вызова ResetKizInterfirmMovingAcceptanceActAsInvoiceSysOption).
        /// </summary>
        public static bool KizInterfirmMovingAcceptanceActAsInvoiceSysOption
        {
            get
            {
                if (_kizInterfirmMovingAcceptanceActAsInvoiceSysOption == null)
                    _kizInterfirmMovingAcceptanceActAsInvoiceSysOption = GetBoolSysOption("DBO.FN_SO_KIZ_INTERFIRM_MOVING_ACCEPTANCE_ACT_AS_INVOICE()");
                return _kizInterfirmMovingAcceptanceActAsInvoiceSysOption.Value;
            }
        }

        /// <summary>
        /// Сбрасывает прочитанное значение опции: следующее обращение читает её из базы заново.
        /// </summary>
        public static void ResetKizInterfirmMovingAcceptanceActAsInvoiceSysOption()
        {
            _kizInterfirmMovingAcceptanceActAsInvoiceSysOption = null;
        }

        /// <summary>
        /// Значение функции опции; NULL считается ложью.
        /// </summary>
        private static bool GetBoolSysOption(string function)
        {
            using (DbCommand cmd = CustomDataService.ExecText("SELECT " + function))
            {
                object value = cmd.AsScalar();
                return value != null && value != DBNull.Value && Convert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Истина, когда склады отправителя и получателя принадлежат разным контрагентам (так, как
        /// ждёт проверка InvalidStoreClientValidationError); ненайденный склад даёт ложь.
        /// </summary>
        public bool IsEqualsClientOnStoreSourceAndDestination(INTERFIRM_MOVING obj)
        {
            using (DbCommand cmd = CustomDataService.ExecText(@"
        SELECT CASE WHEN SF.ID_CONTRACTOR <> ST.ID_CONTRACTOR THEN 1 ELSE 0 END
        FROM STORE SF, STORE ST
        WHERE SF.ID_STORE = @ID_STORE_FROM AND ST.ID_STORE = @ID_STORE_TO",
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, obj.ID_STORE_FROM_MAIN),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, obj.ID_STORE_TO_MAIN)))
            {
                return Utils.GetLong(cmd.AsScalar()) == 1;
            }
        }

        /// <summary>
        /// Истина, когда у складов один тип (комиссионный склад перемещает только на комиссионный).
        /// </summary>
        public bool IsEqualsStoreTypes(long idStoreFrom, long idStoreTo)
        {
            using (DbCommand cmd = CustomDataService.ExecText(@"
        SELECT CASE WHEN ISNULL(SF.ID_STORE_TYPE_GLOBAL, '00000000-0000-0000-0000-000000000000')
                       = ISNULL(ST.ID_STORE_TYPE_GLOBAL, '00000000-0000-0000-0000-000000000000') THEN 1 ELSE 0 END
        FROM STORE SF, STORE ST
        WHERE SF.ID_STORE = @ID_STORE_FROM AND ST.ID_STORE = @ID_STORE_TO",
                CustomDataService.CreateSqlParameter("@ID_STORE_FROM", SqlDbType.BigInt, idStoreFrom),
                CustomDataService.CreateSqlParameter("@ID_STORE_TO", SqlDbType.BigInt, idStoreTo)))
            {
                return Utils.GetLong(cmd.AsScalar()) == 1;
            }
        }

        /// <summary>
        /// Загружает перемещение с его строками: таблица 0 — заголовок, таблица 1 — строки.
        /// </summary>
        public INTERFIRM_MOVING Load(Guid id, bool viewOnly)
        {
            DataSet dataSet = CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_LOAD",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, id),
                CustomDataService.CreateSqlParameter("@VIEW_ONLY", SqlDbType.Bit, viewOnly)).AsDataSet();
            INTERFIRM_MOVING item = new SqlLoaderEx<INTERFIRM_MOVING>().LoadItem(dataSet.Tables[0]);
            List<INTERFIRM_MOVING_ITEM> list = new SqlLoaderEx<INTERFIRM_MOVING_ITEM>().GetList(dataSet.Tables[1]);
            item.Items.AddRange(list);
            return item;
        }

        /// <summary>
        /// Помечает перемещение на удаление.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("USP_INTERFIRM_MOVING_DELETE",
                CustomDataService.CreateSqlParameter("@ID_INTERFIRM_MOVING_GLOBAL", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
        }

        /// <summary>
        /// Сохраняет перемещение со строками одним XML-документом.
        /// </summary>
        public void Save(INTERFIRM_MOVING item)
        {
            using (SqlConnection connection = new SqlConnection(dataService.ConnectionString))
            {
                connection.Open();
                Save(item, connection, null);
            }
        }

        /// <summary>
        /// Сохраняет перемещение в соединении и транзакции вызывающего.
        /// </summary>
        public void Save(INTERFIRM_MOVING item, SqlConnection connection, SqlTransaction transaction)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode node = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode subNode = Utils.AddNode(node, "INTERFIRM_MOVING", null);
            item.ToXml(subNode);

            SqlCommand command = new SqlCommand("USP_INTERFIRM_MOVING_SAVE", connection, transaction);
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add("@XML_DATA", SqlDbType.NText).Value = xmlDocument.InnerXml;
            command.ExecuteNonQuery();
        }
    }
}
