using System;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Доходность позиций чеков в БД кассы (CHEQUE_ITEM_PROFIT).
    /// </summary>
    public class PROFIT_BL
    {
        private const string UpdateGoodsTypeSql =
            "UPDATE CHEQUE_ITEM_PROFIT SET GOODS_TYPE = @goodsType WHERE ID_CHEQUE_ITEM_GLOBAL = @idChequeItemGlobal";

        /// <summary>Задаёт вид товара позиции idChequeItemGlobal (Undefined — вид не задан).</summary>
        public void UpdateProfitGoodsType(Guid idChequeItemGlobal, EGoodsType goodsType)
        {
            int? value = goodsType == EGoodsType.Undefined ? (int?)null : (int)goodsType;
            ArmDb.Execute(ServerType.Local, UpdateGoodsTypeSql, new { goodsType = value, idChequeItemGlobal });
        }
    }
}
