namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Что печатать в чеке ККМ (задаётся программой кассира из настроек кассы).
    /// </summary>
    public static class KkmWrapperSettings
    {
        /// <summary>Печатать скидку позиции в процентах.</summary>
        public static bool PrintDiscountPercent { get; set; }

        /// <summary>Печатать скидку позиции суммой.</summary>
        public static bool PrintDiscountSumm { get; set; }

        /// <summary>Печатать суммы НДС по ставкам.</summary>
        public static bool PrintVatTaxValues { get; set; }

        /// <summary>Печатать цену позиции без скидки.</summary>
        public static bool PrintPriceForItemWithoutDiscount { get; set; }

        /// <summary>Печатать сумму позиции без скидки.</summary>
        public static bool PrintSummForItemWithoutDiscount { get; set; }

        /// <summary>Печатать сумму скидки позиции.</summary>
        public static bool PrintSummDiscountForItem { get; set; }

        /// <summary>Печатать сумму чека без скидки.</summary>
        public static bool PrintSummForChequeWithoutDiscount { get; set; }

        /// <summary>Наибольшая длина наименования позиции (0 — без ограничения).</summary>
        public static int MaxItemNameLength { get; set; }
    }
}
