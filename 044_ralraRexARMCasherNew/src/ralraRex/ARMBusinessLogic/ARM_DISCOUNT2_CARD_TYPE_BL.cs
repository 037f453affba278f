using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Типы дисконтных карт в БД кассы (таблица DISCOUNT2_CARD_TYPE).
    /// </summary>
    public class ARM_DISCOUNT2_CARD_TYPE_BL
    {
        /// <summary>Тип карты idDiscount2CardTypeGlobal (null — такого нет).</summary>
        public ARM_DISCOUNT2_CARD_TYPE Load(Guid idDiscount2CardTypeGlobal)
        {
            using (SqlConnection connection = new SqlConnection(MultiServerBL.ClientConnectionString))
                return connection.QueryFirstOrDefault<ARM_DISCOUNT2_CARD_TYPE>(
                    "SELECT * FROM DISCOUNT2_CARD_TYPE WHERE ID_DISCOUNT2_CARD_TYPE_GLOBAL = @id",
                    new { id = idDiscount2CardTypeGlobal });
        }
    }
}
