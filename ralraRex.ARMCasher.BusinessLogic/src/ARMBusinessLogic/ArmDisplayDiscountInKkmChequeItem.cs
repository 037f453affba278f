namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Как показывать скидку на позицию в чеке ККМ (настройка кассы PrintDiscountMode).
    /// </summary>
    public enum ArmDisplayDiscountInKkmChequeItem
    {
        /// <summary>Скидка не печатается.</summary>
        None = 0,

        /// <summary>Скидка печатается процентом.</summary>
        Percent = 1,

        /// <summary>Скидка печатается суммой.</summary>
        Summ = 2
    }
}
