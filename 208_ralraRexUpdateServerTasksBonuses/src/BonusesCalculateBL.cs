/*
 * Holds the database calls for the bonus recalculation task. One query lists the contractors that
 * own stores, and one call passes the recalculation parameters to a stored procedure. Both go
 * through CustomDataService, and the class keeps no state, so the calls can be made in any order.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Tasks.BonusesCalculate
{
    public static class BonusesCalculateBL
    {
        public static System.Data.DataSet GetContractor()
        {
            // The join keeps only contractors with at least one store, and distinct merges the
            // repeated rows that a contractor with several stores would otherwise produce.
            var sql = "select distinct c.ID_CONTRACTOR, c.NAME, c.ID_CONTRACTOR_GLOBAL from dbo.CONTRACTOR c join dbo.STORE s on s.ID_CONTRACTOR = c.ID_CONTRACTOR";
            return CustomDataService.ExecText(sql, new SqlParameter[] { }).AsDataSet();
        }

        public static void Calculate(int restoreType, int restoreDestination, Guid? idContractorGlobal, DateTime? dtFrom, DateTime? dtTo, string marketCodeList, bool autoCalculateDate)
        {
            var storedProc = "USP_GARRONEX_MARKETING_CHEQUE_ITEM_PROFIT_RESTORE";

            // Each argument is bound as a typed parameter named after the procedure's parameter,
            // and nullable arguments are passed on as they arrive.
            var pRestoreType = new SqlParameter("@RESTORE_TYPE", System.Data.SqlDbType.TinyInt) { Value = restoreType };
            var pRestoreDestination = new SqlParameter("@RESTORE_DESTINATION", System.Data.SqlDbType.TinyInt) { Value = restoreDestination };
            var pIdContractorGlobal = new SqlParameter("@ID_CONTRACTOR_GLOBAL", System.Data.SqlDbType.UniqueIdentifier) { Value = idContractorGlobal };
            var pDtFrom = new SqlParameter("@DATE_FROM", System.Data.SqlDbType.DateTime) { Value = dtFrom };
            var pDtTo = new SqlParameter("@DATE_TO", System.Data.SqlDbType.DateTime) { Value = dtTo };
            var pmarketCodeList = new SqlParameter("@MARKET_CODE_LIST", System.Data.SqlDbType.Xml) { Value = marketCodeList };
            // The flag is sent as 1 or 0 for the Bit parameter.
            var pAutoCalculateDate = new SqlParameter("@AUTO_CALCULATE_DATE", System.Data.SqlDbType.Bit) { Value = autoCalculateDate ? 1 : 0 };
            SqlParameter[] parameters = {
                pRestoreType,
                pRestoreDestination,
                pIdContractorGlobal,
                pDtFrom,
                pDtTo,
                pmarketCodeList,
                pAutoCalculateDate
            };
            // Runs the procedure only for its effects and reads no result back.
            CustomDataService.ExecStoredProc(storedProc, parameters).AsNonQuery();
        }
    }
}
