namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Что сортируется по уровням групп товаров.
    /// </summary>
    public enum EGoodsGroupSortType
    {
        /// <summary>Без сортировки по группам (порядок пользователя).</summary>
        Manual = 0,
        Goods = 1,
        Replacements = 2,
        Lots = 3,
        Recs = 4
    }
}
