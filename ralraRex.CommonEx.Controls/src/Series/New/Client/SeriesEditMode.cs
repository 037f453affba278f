namespace ralraRex.CommonEx.Series.New.Client
{
    /// <summary>
    /// Как контроллер серий работает с серией строки документа.
    /// </summary>
    public enum SeriesEditMode
    {
        /// <summary>Серия правится как есть.</summary>
        Edit,

        /// <summary>
        /// Серия должна принадлежать товару строки: при смене товара она копируется на новый товар.
        /// </summary>
        SameGoods
    }
}
