using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.BusinessLogic
{
    /// <summary>
    /// Бизнес-логика интернет-заказа: загрузка заказа и его состояния, необработанные заказы, адреса
    /// API сайта, через которые проводятся оплата, отмена и возврат заказа, и снятие резерва, который
    /// держат уже закрытые заказы.
    /// </summary>
    public partial class INTERNET_ORDER_BL
    {
        /// <summary>
        /// Состояния, в которых заказ закрыт (SetDocState_PROC, _DONE, _CANCEL, _DELETE, _RETURN):
        /// резерв такого заказа больше не нужен.
        /// </summary>
        private static readonly string[] ClosedStates = { "PROC", "DONE", "CANCEL", "DELETE", "RETURN" };

        /// <summary>
        /// Состояния заказа до обработки (в них резерв заказа ещё можно снять вручную).
        /// </summary>
        private static readonly string[] UnprocStates = { "NEW", "NEW_AUTOLOCKED", "SAVE", "WAIT" };

        /// <summary>
        /// Заказ со строками (INTERNET_ORDER_LOAD: первая таблица - заголовок, вторая - строки);
        /// null, если заказа нет.
        /// </summary>
        public INTERNET_ORDER Load(Guid idInternetOrderGlobal)
        {
            DataSet ds = CustomDataService.ExecStoredProc("INTERNET_ORDER_LOAD",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, idInternetOrderGlobal),
                CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, false)).AsDataSet();
            if (ds.Tables.Count == 0)
                return null;
            INTERNET_ORDER order = new SqlLoader<INTERNET_ORDER>().LoadItem(ds.Tables[0]);
            if (order != null && ds.Tables.Count > 1)
            {
                foreach (INTERNET_ORDER_ITEM item in new SqlLoader<INTERNET_ORDER_ITEM>().GetList(ds.Tables[1]))
                    order.Items.Add(item);
            }
            return order;
        }

        /// <summary>Состояние заказа в базе (DOCUMENT_STATE); null, если заказа нет.</summary>
        public string GetInternetOrderState(Guid idInternetOrderGlobal)
        {
            object state = CustomDataService.ExecText(
                "SELECT DOCUMENT_STATE FROM dbo.INTERNET_ORDER WHERE ID_INTERNET_ORDER_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsScalar();
            return state == null || state == DBNull.Value ? null : state.ToString();
        }

        /// <summary>Заголовки неудалённых заказов, ещё не обработанных (NEW, NEW_AUTOLOCKED, SAVE, WAIT).</summary>
        public List<INTERNET_ORDER> GetUnprocInternetOrders()
        {
            DataSet ds = CustomDataService.ExecText(@"
SELECT * FROM dbo.INTERNET_ORDER
WHERE DATE_DELETED IS NULL AND DOCUMENT_STATE IN (@S0, @S1, @S2, @S3)",
                CustomDataService.CreateSqlParameter("@S0", SqlDbType.VarChar, UnprocStates[0]),
                CustomDataService.CreateSqlParameter("@S1", SqlDbType.VarChar, UnprocStates[1]),
                CustomDataService.CreateSqlParameter("@S2", SqlDbType.VarChar, UnprocStates[2]),
                CustomDataService.CreateSqlParameter("@S3", SqlDbType.VarChar, UnprocStates[3])).AsDataSet();
            return ds.Tables.Count == 0 ? new List<INTERNET_ORDER>() : new SqlLoader<INTERNET_ORDER>().GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Адреса API сайта для заказа (из источника заказа); null, если для заказа их нет.
        /// </summary>
        public ApiAddress GetApiAddress(Guid idInternetOrderGlobal)
        {
            DataSet ds = CustomDataService.ExecText(@"
SELECT S.API_PAYMENT, S.API_CANCEL, S.API_REFUND
FROM dbo.INTERNET_ORDER IO
INNER JOIN dbo.INTERNET_ORDER_SOURCE S ON S.ID_INTERNET_ORDER_SOURCE_GLOBAL = IO.ID_INTERNET_ORDER_SOURCE_GLOBAL
WHERE IO.ID_INTERNET_ORDER_GLOBAL = @ID_INTERNET_ORDER_GLOBAL",
                CustomDataService.CreateSqlParameter("@ID_INTERNET_ORDER_GLOBAL", SqlDbType.UniqueIdentifier, idInternetOrderGlobal)).AsDataSet();
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return null;
            DataRow row = ds.Tables[0].Rows[0];
            return new ApiAddress
            {
                Payment = Utils.GetString(row["API_PAYMENT"]),
                Cancel = Utils.GetString(row["API_CANCEL"]),
                Refund = Utils.GetString(row["API_REFUND"])
            };
        }

        /// <summary>
        /// Снимает резерв закрытых интернет-заказов; ошибка только пишется в лог, чтобы не мешать
        /// синхронизации и Z-отчёту, из которых вызывается.
        /// </summary>
        public void TryClearObsoleteInternetOrderReserve()
        {
            try
            {
                CustomDataService.ExecText(@"
DELETE DR FROM dbo.DOC_RESERVE DR
INNER JOIN dbo.INTERNET_ORDER IO ON IO.ID_INTERNET_ORDER_GLOBAL = DR.ID_DOCUMENT_GLOBAL
WHERE IO.DOCUMENT_STATE IN (@S0, @S1, @S2, @S3, @S4)",
                    CustomDataService.CreateSqlParameter("@S0", SqlDbType.VarChar, ClosedStates[0]),
                    CustomDataService.CreateSqlParameter("@S1", SqlDbType.VarChar, ClosedStates[1]),
                    CustomDataService.CreateSqlParameter("@S2", SqlDbType.VarChar, ClosedStates[2]),
                    CustomDataService.CreateSqlParameter("@S3", SqlDbType.VarChar, ClosedStates[3]),
                    CustomDataService.CreateSqlParameter("@S4", SqlDbType.VarChar, ClosedStates[4])).AsNonQuery();
            }
            catch (Exception ex)
            {
                Logger.Error("Не удалось снять устаревший резерв интернет-заказов: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Скидки интернет-заказа по партиям чека idChequeGlobal
        /// (INTERNET_ORDER_GET_DISCOUNT_BY_CHEQUE), по партии (ID_LOT_GLOBAL).
        /// </summary>
        public Dictionary<Guid, LotInternetOrderDiscount> GetInternetOrderDiscountByCheque(Guid idChequeGlobal)
        {
            DataSet ds = CustomDataService.ExecStoredProc("INTERNET_ORDER_GET_DISCOUNT_BY_CHEQUE",
                CustomDataService.CreateNullableSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsDataSet();
            var result = new Dictionary<Guid, LotInternetOrderDiscount>();
            if (ds.Tables.Count == 0)
                return result;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                result[(Guid)row["ID_LOT_GLOBAL"]] = new LotInternetOrderDiscount
                {
                    InternetDiscount = Utils.GetDecimal(row["INTERNET_DISCOUNT"]),
                    ScPaid = Utils.GetDecimal(row["SC_PAID"]),
                    LotPrice = Utils.GetDecimal(row["LOT_PRICE"]),
                    InternetPrice = Utils.GetDecimal(row["INTERNET_PRICE"])
                };
            }
            return result;
        }

        /// <summary>
        /// Партии строк интернет-заказа - документа-основания чека (INTERNET_ORDER_GET_LOTS).
        /// </summary>
        public List<ralraRex.ARMCasher.BusinessObjects.STOCK_DETAIL> GetInternetOrderLots(Guid idDocumentBaseGlobal, long idTableDataDocumentBase)
        {
            DataSet ds = CustomDataService.ExecStoredProc("INTERNET_ORDER_GET_LOTS",
                CustomDataService.CreateNullableSqlParameter("@ID_DOCUMENT_BASE_GLOBAL", SqlDbType.UniqueIdentifier, idDocumentBaseGlobal),
                CustomDataService.CreateNullableSqlParameter("@ID_TABLE_DATA_DOCUMENT_BASE", SqlDbType.BigInt, idTableDataDocumentBase)).AsDataSet();
            if (ds.Tables.Count == 0)
                return new List<ralraRex.ARMCasher.BusinessObjects.STOCK_DETAIL>();
            return new SqlLoader<ralraRex.ARMCasher.BusinessObjects.STOCK_DETAIL>().GetList(ds.Tables[0]);
        }
    }
}
