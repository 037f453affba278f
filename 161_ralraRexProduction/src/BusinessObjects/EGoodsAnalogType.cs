namespace ralraRex.Production.BusinessObjects
{
    /// <summary>
    /// Какие аналоги может заменить партия компонента калькуляционной карточки
    /// (PRODUCTION_CALCULATION_CARD_ITEM.CanConcurAnalog, столбец CAN_CONCUR_ANALOG).
    /// </summary>
    public enum EGoodsAnalogType
    {
        /// <summary>
        /// Только тот же товар.
        /// </summary>
        None = 0,

        /// <summary>
        /// Тот же товар или товар той же группы аналогов.
        /// </summary>
        SameGoodsClassifier = 1,

        /// <summary>
        /// Тот же товар или товар того же торгового наименования.
        /// </summary>
        TradeNameOnly = 2,

        /// <summary>
        /// Тот же товар, товар той же группы аналогов или того же торгового наименования.
        /// </summary>
        TradeNameAndGoodsClassifier = 3
    }
}
