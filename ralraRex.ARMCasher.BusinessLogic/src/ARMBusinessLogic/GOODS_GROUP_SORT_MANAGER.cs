using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.MetaData.Cache;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Сортировка строк окна подбора (товаров, замен, партий) по уровням групп товаров из общей
    /// настройки GOODS_GROUP_SORT_LEVEL: товары групп более высокого уровня идут первыми.
    /// </summary>
    public class GOODS_GROUP_SORT_MANAGER
    {
        private readonly EGoodsGroupSortType _sortType;
        private readonly Dictionary<long, int> _goodsLevels;

        public GOODS_GROUP_SORT_MANAGER(EGoodsGroupSortType sortType)
        {
            _sortType = sortType;
            _goodsLevels = sortType == EGoodsGroupSortType.Manual
                ? new Dictionary<long, int>()
                : LoadGoodsLevels(sortType);
        }

        /// <summary>Есть ли уровни, по которым сортировать.</summary>
        public bool UseAnySort()
        {
            return _sortType != EGoodsGroupSortType.Manual && _goodsLevels.Count > 0;
        }

        /// <summary>
        /// Строки items по уровню группы их товара (ID_GOODS строки): сначала строки, товар которых
        /// в группах уровней, по уровню; затем (при appendNotSorted) строки, которые отдаёт
        /// getNotSorted(все строки, уже упорядоченные), в прежнем порядке.
        /// </summary>
        public List<T> Sort<T>(IEnumerable<T> items, Func<IEnumerable<T>, IEnumerable<T>, IEnumerable<T>> getNotSorted, bool appendNotSorted = true)
        {
            if (items == null)
                return new List<T>();
            List<T> all = items.ToList();
            if (!UseAnySort())
                return all;
            Func<T, long> goodsId = GoodsIdOf<T>();
            List<T> sorted = all
                .Where(item => _goodsLevels.ContainsKey(goodsId(item)))
                .Select((item, index) => new { item, index })
                .OrderBy(x => _goodsLevels[goodsId(x.item)])
                .ThenBy(x => x.index)
                .Select(x => x.item)
                .ToList();
            if (appendNotSorted && getNotSorted != null)
                sorted.AddRange(getNotSorted(all, sorted));
            return sorted;
        }

        private static Func<T, long> GoodsIdOf<T>()
        {
            System.Reflection.PropertyInfo property = typeof(T).GetProperty("ID_GOODS");
            if (property == null)
                throw new InvalidOperationException(string.Format("У строк {0} нет товара (ID_GOODS)", typeof(T).Name));
            return item => item == null ? 0L : Convert.ToInt64(property.GetValue(item, null));
        }

        private static Dictionary<long, int> LoadGoodsLevels(EGoodsGroupSortType sortType)
        {
            const string sql =
                "SELECT g2g.ID_GOODS, MIN(l.SORT_LEVEL) AS SORT_LEVEL FROM GOODS_GROUP_SORT_LEVEL l " +
                "JOIN GOODS_2_GROUP g2g ON g2g.ID_GOODS_GROUP = l.ID_GOODS_GROUP " +
                "WHERE l.SORT_TYPE = @sortType GROUP BY g2g.ID_GOODS";
            return LocalDb.Query<GoodsLevel>(sql, new { sortType = (int)sortType })
                .ToDictionary(l => l.ID_GOODS, l => l.SORT_LEVEL);
        }

        private class GoodsLevel
        {
            public long ID_GOODS { get; set; }

            public int SORT_LEVEL { get; set; }
        }
    }
}
