using System.Collections.Generic;
using ralraRex.ARMCommon.Config;
using ralraRex.CommonEx;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Предзаказ (только онлайн): товары, которых нет на остатках кассы, с ценой предзаказа и
    /// ожидаемой датой поставки — из БД сервера аптеки.
    /// </summary>
    public class PreorderBL
    {
        /// <summary>
        /// Цены предзаказа товаров, найденных по строке поиска окна подбора: наименование,
        /// штрихкод, артикул и вид поиска (StringTypeAp) — как у поиска партий (ListAP).
        /// </summary>
        public List<PREORDER_PRICE> GetPreorderList(string goodsName, string barcode, string article, int searchType)
        {
            return ArmDb.Query<PREORDER_PRICE>(ServerType.Server,
                "EXEC USP_PREORDER_PRICE_LIST @goodsName, @barcode, @article, @searchType, @idCashRegister",
                new { goodsName, barcode, article, searchType, idCashRegister = AppConfigManager.IdCashRegister });
        }
    }
}
