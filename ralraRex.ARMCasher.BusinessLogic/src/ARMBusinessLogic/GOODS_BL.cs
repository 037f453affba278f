using System;
using System.Linq;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Товары кассы в локальной БД.
    /// </summary>
    public class GOODS_BL
    {
        private const string DescriptionSql =
            "SELECT ID_GOODS_GLOBAL, SHORT_DESCRIPTION, KEEPING_CONDITIONS, INTERACTION, INDICATION, SPECIAL_INSTRUCTION, DOSAGE " +
            "FROM GOODS_DESCRIPTION WHERE ID_GOODS_GLOBAL = @idGoodsGlobal";

        /// <summary>Описание товара idGoodsGlobal; null — описания нет.</summary>
        public static GOODS_DESCRIPTION GetGoodsDescription(Guid idGoodsGlobal)
        {
            return LocalDb.Query<GOODS_DESCRIPTION>(DescriptionSql, new { idGoodsGlobal }).FirstOrDefault();
        }
    }
}
