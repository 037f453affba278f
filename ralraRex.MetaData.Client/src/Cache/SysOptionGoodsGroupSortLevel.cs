using System;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Уровень сортировки по группам товаров (системная опция - список уровней, XML).
    /// </summary>
    [Serializable]
    public class SysOptionGoodsGroupSortLevel
    {
        /// <summary>Вид сортировки (EGoodsGroupSortType).</summary>
        public int SortType { get; set; }

        /// <summary>Порядок уровня.</summary>
        public int Level { get; set; }

        /// <summary>Уровень участвует в сортировке.</summary>
        public bool Use { get; set; }

        public long IdGoodsGroup { get; set; }

        public string GoodsGroupName { get; set; }
    }
}
