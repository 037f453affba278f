using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessObjects;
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

        /// <summary>
        /// Зачёт предоплаты по позициям чека возврата: для каждой его позиции, оплаченной ранее
        /// внесённой предоплатой (PREPAYMENTDEST), — позиция чека предоплаты, позиция возврата и
        /// сумма (CHEQUE_ITEM_PREPAYMENT в БД сервера аптеки).
        /// </summary>
        public static void SavePrepayment2ChequeItemsByReturnCheque(CHEQUE returnCheque)
        {
            foreach (CHEQUE_ITEM item in returnCheque.CHEQUE_ITEMS)
            {
                if (item.PREPAYMENTDEST == null)
                    continue;
                ArmDb.Execute(ServerType.Server,
                    "INSERT INTO CHEQUE_ITEM_PREPAYMENT (ID_CHEQUE_ITEM_SOURCE_GLOBAL, ID_CHEQUE_ITEM_DESTINATION_GLOBAL, SUMM) " +
                    "VALUES (@source, @destination, @summ)",
                    new { source = item.PREPAYMENTDEST.PrepaymentItemSource, destination = item.ID_CHEQUE_ITEM_GLOBAL, summ = item.PREPAYMENTDEST.Summ });
            }
        }
    }
}
