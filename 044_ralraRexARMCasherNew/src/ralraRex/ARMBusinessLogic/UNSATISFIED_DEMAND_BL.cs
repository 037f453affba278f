/*
 * Inserts one unsatisfied-demand row into the pharmacy server database on each Save call, using a
 * newly generated key, the cashier's goods card, the current cash register and user.
 */
using System;
using System.Data.SqlClient;
using Dapper;
using ralraRex.ARMCasher;
using ralraRex.ARMCommon.Config;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Неудовлетворённый спрос (таблица UNSATISFIED_DEMAND сервера аптеки): товар, которого не
    /// оказалось у кассы, по нему сервер строит заявки поставщикам.
    /// </summary>
    public class UNSATISFIED_DEMAND_BL
    {
        /// <summary>
        /// DATE_DEMAND is set by the server's GETDATE(), not by the register's clock.
        /// </summary>
        private const string Sql =
            "INSERT INTO UNSATISFIED_DEMAND (ID_UNSATISFIED_DEMAND_GLOBAL, ID_GOODS, GOODS_NAME, PRODUCER_NAME, QUANTITY, COMMENT, ID_CASH_REGISTER, ID_USER, DATE_DEMAND) " +
            "VALUES (@id, @idGoods, @goodsName, @producerName, @quantity, @comment, @idCashRegister, @idUser, GETDATE())";

        /// <summary>Заносит запись спроса; возвращает её ключ.</summary>
        public Guid Save(GOODS_CARD item)
        {
            // The key is generated on the register, so it can be returned without reading the row
            // back.
            Guid id = Guid.NewGuid();
            // ID_GOODS 0 is written as NULL.
            using (SqlConnection connection = new SqlConnection(MultiServerBL.ServerConnectionString))
                connection.Execute(Sql, new
                {
                    id,
                    idGoods = item.ID_GOODS == 0 ? (long?)null : item.ID_GOODS,
                    goodsName = item.GOODS_NAME,
                    producerName = item.PRODUCER_NAME,
                    quantity = item.QUANTITY,
                    comment = item.COMMENT,
                    idCashRegister = AppConfigManager.IdCashRegister,
                    idUser = ArmSecurityManager.CurrentUserId
                });
            // If Execute throws, the exception propagates and no key is returned.
            return id;
        }
    }
}
