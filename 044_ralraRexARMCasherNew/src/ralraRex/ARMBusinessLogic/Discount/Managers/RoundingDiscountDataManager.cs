using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMBusinessLogic.Discount.Managers
{
    /// <summary>
    /// Настройка округления суммы чека: служебная программа дисконтирования округления
    /// (DISCOUNT2_PROGRAM с ID ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID) в БД, выбранной строкой
    /// подключения.
    /// </summary>
    public class RoundingDiscountDataManager
    {
        private readonly IConnectionStringProvider _connectionString;

        public RoundingDiscountDataManager(IConnectionStringProvider connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>Включённая программа округления; null — округление не настроено или выключено.</summary>
        public virtual ARM_DISCOUNT2_PROGRAM GetRoundingProgram()
        {
            using (SqlConnection connection = new SqlConnection(_connectionString.ConnectionString))
                return connection.Query<ARM_DISCOUNT2_PROGRAM>(
                    "SELECT * FROM DISCOUNT2_PROGRAM WHERE ID_DISCOUNT2_PROGRAM_GLOBAL = @id AND IS_ENABLED = 1",
                    new { id = ARM_DISCOUNT2_PROGRAM.RoundingDiscountGUID }).FirstOrDefault();
        }
    }
}
