using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Бонусы провизора за продажи категорийных групп из БД сервера аптеки (функция
    /// CATEGORICAL_GROUPS_BONUS): строки в порядке функции; кошелёк сотрудника — четвёртая и пятая
    /// строки (FrmSaleCheque.UpdateBonusCurrentUser).
    /// </summary>
    public class BONUS_BL
    {
        private const string Sql = "SELECT NAME, QUANTITY FROM dbo.CATEGORICAL_GROUPS_BONUS(@idUser)";

        /// <summary>Бонусы сотрудника idUser.</summary>
        public List<BONUS> GetBonusInfo(long idUser)
        {
            using (SqlConnection connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                return connection.Query<BONUS>(Sql, new { idUser }).ToList();
        }
    }
}
