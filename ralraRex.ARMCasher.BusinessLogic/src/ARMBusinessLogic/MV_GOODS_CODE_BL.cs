using System.Linq;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Коды товаров у поставщиков (связки товаров) в локальной БД кассы.
    /// </summary>
    public class MV_GOODS_CODE_BL
    {
        /// <summary>Поставщик, чьи коды связывают товары с рецептами ЕМИАС.</summary>
        public const string EmiasContractorName = "ЕМИАС";

        private const string EmiasSql =
            "SELECT TOP 1 GC.ID_GOODS, GC.CODE, GC.PACKAGE_SIZE, C.ID_CONTRACTOR_GLOBAL " +
            "FROM MV_GOODS_CODE GC INNER JOIN CONTRACTOR C ON C.ID_CONTRACTOR = GC.ID_CONTRACTOR " +
            "WHERE GC.ID_GOODS = @idGoods AND GC.DATE_DELETED IS NULL AND C.NAME = @contractorName";

        /// <summary>Код товара idGoods у ЕМИАС; null — связки нет.</summary>
        public MV_GOODS_CODE GetGoodsCodeForEmias(long idGoods)
        {
            return LocalDb.Query<MV_GOODS_CODE>(EmiasSql, new { idGoods, contractorName = EmiasContractorName }).FirstOrDefault();
        }
    }
}
