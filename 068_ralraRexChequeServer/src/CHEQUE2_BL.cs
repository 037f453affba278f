using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Cheque.Server
{
    /// <summary>
    /// Кассовые чеки в базе: загрузка чека и строки, поправки сумм, неотработанные чеки (сохранённые
    /// или напечатанные, но не проведённые) и подбор партий для их строк, проведение чека и
    /// пересчёт кассовой смены.
    /// </summary>
    public class CHEQUE2_BL
    {
        private readonly DataService_BL dataService = new DataService_BL();
        private readonly SqlLoader<CHEQUE2> loader;
        private readonly SqlLoader<CHEQUE2_ITEM> itemLoader;

        public CHEQUE2_BL()
        {
            loader = new SqlLoader<CHEQUE2>("CHEQUE", dataService);
            itemLoader = new SqlLoader<CHEQUE2_ITEM>("CHEQUE_ITEM", dataService);
        }

        public string ConnectionString
        {
            get { return dataService.ConnectionString; }
        }

        /// <summary>Чек по ключу; со строками, если loadItems.</summary>
        public CHEQUE2 Load(long idCheque, bool loadItems)
        {
            CHEQUE2 cheque = loader.LoadById(idCheque);
            if (cheque != null && loadItems)
                cheque.CHEQUE_ITEMS = itemLoader.GetList("ID_CHEQUE_GLOBAL = {0}", cheque.ID_CHEQUE_GLOBAL);
            return cheque;
        }

        public CHEQUE2_ITEM LoadItem(long idChequeItem)
        {
            return itemLoader.LoadById(idChequeItem);
        }

        /// <summary>Напечатанные, но не проведённые чеки смены (Guid.Empty - всех смен).</summary>
        public int GetPrintedChequeCount(Guid idCashSessionGlobal)
        {
            return GetChequeCount("PRINTED", idCashSessionGlobal);
        }

        /// <summary>Сохранённые, но не проведённые чеки смены (Guid.Empty - всех смен).</summary>
        public int GetSaveChequeCount(Guid idCashSessionGlobal)
        {
            return GetChequeCount("SAVE", idCashSessionGlobal);
        }

        private static int GetChequeCount(string state, Guid idCashSessionGlobal)
        {
            object count = CustomDataService.ExecText(
                "SELECT COUNT(*) FROM CHEQUE WHERE DOCUMENT_STATE = @DOCUMENT_STATE " +
                "AND (@ID_CASH_SESSION_GLOBAL IS NULL OR ID_CASH_SESSION_GLOBAL = @ID_CASH_SESSION_GLOBAL)",
                CustomDataService.CreateSqlParameter("@DOCUMENT_STATE", SqlDbType.VarChar, state),
                CustomDataService.CreateNullableSqlParameter("@ID_CASH_SESSION_GLOBAL", SqlDbType.UniqueIdentifier,
                    idCashSessionGlobal == Guid.Empty ? (object)null : idCashSessionGlobal)).AsScalar();
            return Convert.ToInt32(count);
        }

        public void SetCorrectionSum(Guid idChequeGlobal, decimal correctionSum)
        {
            CustomDataService.ExecText("UPDATE CHEQUE SET CORRECTION_SUM = @CORRECTION_SUM WHERE ID_CHEQUE_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@CORRECTION_SUM", SqlDbType.Money, correctionSum),
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsNonQuery();
        }

        public void SetChequeItemCorrectionSum(Guid idChequeItemGlobal, decimal correctionSum)
        {
            CustomDataService.ExecText("UPDATE CHEQUE_ITEM SET CORRECTION_SUM = @CORRECTION_SUM WHERE ID_CHEQUE_ITEM_GLOBAL = @ID",
                CustomDataService.CreateSqlParameter("@CORRECTION_SUM", SqlDbType.Money, correctionSum),
                CustomDataService.CreateSqlParameter("@ID", SqlDbType.UniqueIdentifier, idChequeItemGlobal)).AsNonQuery();
        }

        /// <summary>
        /// Неотработанные чеки за период: state - SAVE, PRINTED или BOTH (оба); sessions - только
        /// этих кассовых смен (null - всех).
        /// </summary>
        public List<CHEQUE2> GetUnprocChequeList(List<Guid> sessions, string state, DateTime dateFrom, DateTime dateTo)
        {
            var xml = new XmlDocument();
            XmlNode root = xml.AddNode("XML");
            if (sessions != null)
            {
                foreach (Guid session in sessions)
                    root.AddNode("ID_CASH_SESSION_GLOBAL", session);
            }
            DataSet ds = CustomDataService.ExecStoredProc("USP_CHEQUE_UNPROC_LIST",
                CustomDataService.CreateSqlParameter("@STATE", SqlDbType.VarChar, state),
                CustomDataService.CreateSqlParameter("@DATE_FROM", SqlDbType.DateTime, dateFrom),
                CustomDataService.CreateSqlParameter("@DATE_TO", SqlDbType.DateTime, dateTo),
                CustomDataService.CreateNullableSqlParameter("@SESSIONS", SqlDbType.NText, sessions == null ? null : xml.InnerXml)).AsDataSet();
            return ds.Tables.Count == 0 ? new List<CHEQUE2>() : loader.GetList(ds.Tables[0]);
        }

        /// <summary>Строки неотработанного чека (первая таблица).</summary>
        public DataSet GetUnprocChequeItemDs(Guid idChequeGlobal)
        {
            return CustomDataService.ExecStoredProc("USP_CHEQUE_UNPROC_ITEM_LIST",
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier, idChequeGlobal)).AsDataSet();
        }

        /// <summary>
        /// Партия (или услуга), подходящая строке чека на дату чека: того же товара (byGoods) и по
        /// той же цене (byPrice); Guid.Empty, если такой нет.
        /// </summary>
        public Guid GetChequeItemCorrespondanceLot(DateTime dateCheque, Guid idChequeItemGlobal, bool byGoods, bool byPrice)
        {
            SqlParameter lot = CustomDataService.CreateOutputSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier);
            CustomDataService.ExecStoredProc("USP_CHEQUE_ITEM_CORRESPONDANCE_LOT",
                CustomDataService.CreateSqlParameter("@DATE_CHEQUE", SqlDbType.DateTime, dateCheque),
                CustomDataService.CreateSqlParameter("@ID_CHEQUE_ITEM_GLOBAL", SqlDbType.UniqueIdentifier, idChequeItemGlobal),
                CustomDataService.CreateSqlParameter("@BY_GOODS", SqlDbType.Bit, byGoods),
                CustomDataService.CreateSqlParameter("@BY_PRICE", SqlDbType.Bit, byPrice),
                lot).AsNonQuery();
            return lot.Value is Guid ? (Guid)lot.Value : Guid.Empty;
        }

        /// <summary>Меняет партию (услугу) строки чека в транзакции вызывающего.</summary>
        public void UpdateChequeItemLot(Guid idChequeItemGlobal, Guid idLotGlobal, SqlConnection connection, SqlTransaction transaction)
        {
            using (var command = new SqlCommand("UPDATE CHEQUE_ITEM SET ID_LOT_GLOBAL = @ID_LOT_GLOBAL WHERE ID_CHEQUE_ITEM_GLOBAL = @ID_CHEQUE_ITEM_GLOBAL", connection, transaction))
            {
                command.Parameters.Add(new SqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idLotGlobal;
                command.Parameters.Add(new SqlParameter("@ID_CHEQUE_ITEM_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idChequeItemGlobal;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Проводит чек в транзакции вызывающего.</summary>
        public void ChequeProc(Guid idChequeGlobal, SqlConnection connection, SqlTransaction transaction)
        {
            using (var command = new SqlCommand("USP_CHEQUE_PROCESS", connection, transaction) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add(new SqlParameter("@ID_CHEQUE_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idChequeGlobal;
                command.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = ralraRex.MetaData.Client.SecurityContextEx.USER_GUID;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Пересчитывает итоги кассовой смены в транзакции вызывающего.</summary>
        public void UpdateCashSession(Guid idCashSessionGlobal, SqlConnection connection, SqlTransaction transaction)
        {
            using (var command = new SqlCommand("USP_CASH_SESSION_UPDATE", connection, transaction) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.Add(new SqlParameter("@idCashSessionGlobal", SqlDbType.UniqueIdentifier)).Value = idCashSessionGlobal;
                command.ExecuteNonQuery();
            }
        }
    }
}
