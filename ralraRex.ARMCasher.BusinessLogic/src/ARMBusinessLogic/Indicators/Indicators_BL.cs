using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.ARMUtils;

namespace ralraRex.ARMBusinessLogic.Indicators
{
    /// <summary>
    /// Показатели аптеки кассы из серверной БД (функция INDICATORS_FOR_CASH_REGISTER).
    /// </summary>
    public class Indicators_BL
    {
        private const string Sql =
            "SELECT REVENUE_TODAY_PLAN, REVENUE_TODAY_FACT, AVERAGE_DAILY_REVENUE, FORECAST_REVENUE, FORECAST_RPO " +
            "FROM dbo.INDICATORS_FOR_CASH_REGISTER(@idCashRegister)";

        /// <summary>Показатели аптеки кассы idCashRegister; null — показателей нет.</summary>
        public IndicatorSet GetIndicatorSet(long idCashRegister)
        {
            using (SqlConnection connection = new SqlConnection(DBUtils.ConnectionString))
                return connection.Query<IndicatorSet>(Sql, new { idCashRegister }).FirstOrDefault();
        }
    }
}
