namespace ralraRex.Contracts.Client.ContractsGoods
{
    /// <summary>
    /// Итог привязки строки документа к товару договора.
    /// </summary>
    public enum BindState
    {
        None,
        /// <summary>
        /// Договор не выбран
        /// </summary>
        NoContract,
        /// <summary>
        /// В договоре нет товаров
        /// </summary>
        NoGoodsInContract,
        /// <summary>
        /// Строка привязана
        /// </summary>
        Found,
        /// <summary>
        /// Подходящий товар не найден
        /// </summary>
        NotFound,
        /// <summary>
        /// Пользователь отказался от выбора
        /// </summary>
        CancelBind,
        /// <summary>
        /// Цену строки нужно пересчитать в цену договора
        /// </summary>
        NeedConvertPrice,
    }
}
