/*
 * Reads goods reference data from the cash register's local database through LocalDb: a goods
 * description by global id, defect letters for one goods series, and the group links of the goods
 * listed in a DataTable. Each call runs one parameterised query on its own connection and returns
 * mapped objects, and nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ralraRex.ARMBusinessLogic.Caches.GoodsGroupsCaches;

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
            // Only the first row is used, and with no row the result is null.
            return LocalDb.Query<GOODS_DESCRIPTION>(DescriptionSql, new { idGoodsGlobal }).FirstOrDefault();
        }

        private const string DefectSql =
            "SELECT ID_GOODS, DRUG_TXT, MNF_NM, SERIES_NR, SERIES_NUMBER, LETTER_DATE, LETTER_NR, LAB_NM, SPEC_NM " +
            "FROM GOODS_DEFECT WHERE ID_GOODS = @idGoods AND SERIES_NUMBER = @seriesNumber ORDER BY LETTER_DATE DESC";

        /// <summary>Записи о браке серии seriesNumber товара idGoods, последнее письмо первым.</summary>
        public List<GOODS_DEFECT_INFO> GetGoodsDefectInfo(long idGoods, string seriesNumber)
        {
            // An empty list, not null, comes back when the series has no defect records, and the
            // series must match exactly.
            return LocalDb.Query<GOODS_DEFECT_INFO>(DefectSql, new { idGoods, seriesNumber });
        }

        /// <summary>
        /// Группы товаров таблицы goods (столбец ID_GOODS): строки GOODS_2_GROUP этих товаров.
        /// </summary>
        public List<ARM_GOODS_2_GROUP> GetGoods2GroupList(DataTable goods)
        {
            // Every row must carry a long in ID_GOODS; duplicates are removed, so goods appearing
            // on many rows are queried once.
            List<long> ids = goods.AsEnumerable().Select(r => r.Field<long>("ID_GOODS")).Distinct().ToList();
            // An empty table returns an empty list without a database call.
            if (ids.Count == 0)
                return new List<ARM_GOODS_2_GROUP>();
            // Dapper expands @ids into one parameter per id, and the join to GOODS adds the global
            // id to each link, so links whose goods is missing from GOODS are dropped.
            return LocalDb.Query<ARM_GOODS_2_GROUP>(
                "SELECT g2g.ID_GOODS, g.ID_GOODS_GLOBAL, g2g.ID_GOODS_GROUP FROM GOODS_2_GROUP g2g JOIN GOODS g ON g.ID_GOODS = g2g.ID_GOODS " +
                "WHERE g2g.ID_GOODS IN @ids", new { ids });
        }
    }
}
