namespace ralraRex.Pricing.BusinessObjects
{
    /// <summary>
    /// Точность округления.
    /// </summary>
    public enum ERoundPrecision
    {
        /// <summary>
        /// PRICING_ROUND_PRECISION_TO001
        /// </summary>
        PRICING_ROUND_PRECISION_TO001, // Округление до 0.01 рубля

        /// <summary>
        /// Members are numbered from 0 in order, and codes are mapped by name through ToCode.
        /// Reordering changes the stored ints but not the codes.
        /// </summary>
        PRICING_ROUND_PRECISION_TO005, // Округление до 0.05 рубля

        PRICING_ROUND_PRECISION_TO010, // Округление до 0.1 рубля

        PRICING_ROUND_PRECISION_TO050, // Округление до 0.5 рубля

        PRICING_ROUND_PRECISION_TO1, // Округление до 1 рубля

        PRICING_ROUND_PRECISION_TO10, // Округление до 10 рублей

        PRICING_ROUND_PRECISION_TO100, // Округление до 100 рублей

        // Синонимы, которыми пользуется расчет цены.
        M1 = PRICING_ROUND_PRECISION_TO001,
        M5 = PRICING_ROUND_PRECISION_TO005,
        M10 = PRICING_ROUND_PRECISION_TO010,
        M50 = PRICING_ROUND_PRECISION_TO050,
        M1R = PRICING_ROUND_PRECISION_TO1,
        M10R = PRICING_ROUND_PRECISION_TO10,
        M100R = PRICING_ROUND_PRECISION_TO100,
    }
}
