using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Данные баннеров «товар дня» из БД сервера аптеки: сколько каждого из товаров продал
    /// сегодня кассир на этой кассе (чеки продажи).
    /// </summary>
    public class BANNER_GOODS_DAY_BL
    {
        private const string CreateGoodsTable = "CREATE TABLE #BANNER_GOODS (ID_GOODS BIGINT NOT NULL)";

        private const string Sql = @"
SELECT CI.ID_GOODS, SUM(CI.QUANTITY) AS QUANTITY_SALE_TODAY
FROM (SELECT DISTINCT ID_GOODS FROM #BANNER_GOODS) G
INNER JOIN dbo.CHEQUE_ITEM CI ON CI.ID_GOODS = G.ID_GOODS
INNER JOIN dbo.CHEQUE C ON C.ID_CHEQUE_GLOBAL = CI.ID_CHEQUE_GLOBAL
WHERE C.ID_CASH_REGISTER = @idCashRegister AND C.ID_USER_DATA = @idUser
  AND C.CHEQUE_TYPE = 'SALE' AND C.DOCUMENT_STATE IN ('PRINTED', 'SAVE_SERVER', 'PROC')
  AND C.DATE_CHEQUE >= CAST(GETDATE() AS DATE)
GROUP BY CI.ID_GOODS";

        /// <summary>
        /// Продажи за сегодня по товарам goods (таблица со столбцом ID_GOODS); товар без продаж в
        /// список не входит.
        /// </summary>
        public List<BANNER_GOODS_DAY> GetBannerData(long idCashRegister, long idUser, DataTable goods)
        {
            using (SqlConnection connection = new SqlConnection(MultiServerBL.ServerConnectionString))
            {
                // Временная таблица живёт в этом соединении: создание, заливка и запрос — в одном.
                connection.Open();
                connection.Execute(CreateGoodsTable);
                using (SqlBulkCopy bulk = new SqlBulkCopy(connection) { DestinationTableName = "#BANNER_GOODS" })
                    bulk.WriteToServer(goods);
                return connection.Query<BANNER_GOODS_DAY>(Sql, new { idCashRegister, idUser }).ToList();
            }
        }
    }
}
