using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Доходность позиций чека (CHEQUE_ITEM_PROFIT): бонусы партии, записанные при продаже.
    /// </summary>
    public class CHEQUE_ITEM_PROFIT_BL
    {
        private const string ListSql =
            "SELECT ID_CHEQUE_ITEM_GLOBAL, BONUS_MARGIN, BONUS_MARGIN_EF, BONUS_CATEGORICAL_GROUP, BONUS_PROVISOR_GOODS_DAY, " +
            "BONUS_PROVISOR_SALE_QUANTITY, BONUS_PROVISOR_EF, BONUS_ADD_SALE_INTERNET_ORDER, MARGIN_BACK, SKIP_PROFIT, GOODS_TYPE " +
            "FROM CHEQUE_ITEM_PROFIT WHERE ";

        /// <summary>Условие отбора доходности позиций items (по их ID_CHEQUE_ITEM_GLOBAL).</summary>
        public string GetWhereExpression(IEnumerable<CHEQUE_ITEM> items)
        {
            List<string> ids = items.Select(i => "'" + i.ID_CHEQUE_ITEM_GLOBAL.ToString() + "'").ToList();
            return ids.Count == 0 ? "1 = 0" : "ID_CHEQUE_ITEM_GLOBAL IN (" + string.Join(", ", ids) + ")";
        }

        /// <summary>Доходность позиций по условию whereExpression (из GetWhereExpression).</summary>
        public List<PROFIT_CHEQUE_ITEM> List(string whereExpression, ServerType serverType)
        {
            return ArmDb.Query<PROFIT_CHEQUE_ITEM>(serverType, ListSql + whereExpression);
        }
    }
}
