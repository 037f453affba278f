// Written for the build: the count of internet orders by state that the cash register's sales
// screen shows (FrmSaleCheque.RefreshLabelInternetOrderStateStatistic). Values go to the database as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.InternetOrder.BusinessLogic
{
    public partial class INTERNET_ORDER_BL
    {
        /// <summary>
        /// Число неудалённых интернет-заказов по состоянию (DOCUMENT_STATE), созданных в периоде
        /// [beginDate, endDate]; null — граница не задана.
        /// </summary>
        public List<StateStatistic> GetInternetOrderStateStatistic(DateTime? beginDate, DateTime? endDate)
        {
            DataSet ds = CustomDataService.ExecText(@"
SELECT DOCUMENT_STATE, COUNT(*) AS QUANTITY_BY_DOCUMENT_STATE
FROM dbo.INTERNET_ORDER
WHERE DATE_DELETED IS NULL
  AND (@DATE_BEGIN IS NULL OR DATE_CREATE >= @DATE_BEGIN)
  AND (@DATE_END IS NULL OR DATE_CREATE <= @DATE_END)
GROUP BY DOCUMENT_STATE",
                CustomDataService.CreateNullableSqlParameter("@DATE_BEGIN", SqlDbType.DateTime, beginDate),
                CustomDataService.CreateNullableSqlParameter("@DATE_END", SqlDbType.DateTime, endDate)).AsDataSet();
            return ds.Tables.Count == 0
                ? new List<StateStatistic>()
                : new SqlLoader<StateStatistic>().GetList(ds.Tables[0]);
        }
    }
}
