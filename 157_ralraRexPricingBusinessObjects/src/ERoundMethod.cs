namespace ralraRex.Pricing.BusinessObjects
{
    /// <summary>
    /// Метод округления.
    /// </summary>
    public enum ERoundMethod
    {
        /// <summary>
        /// PRICING_ROUND_TYPE_UP
        /// </summary>
        PRICING_ROUND_TYPE_UP, // Округление вверх

        /// <summary>
        /// The value is 1, and it is the Default in ERoundMethodDescription.
        /// </summary>
        PRICING_ROUND_TYPE_MATH, // Округление математическое

        PRICING_ROUND_TYPE_DOWN, // Округление вниз

        // Синонимы, которыми пользуется расчет цены.
        Up = PRICING_ROUND_TYPE_UP,
        Math = PRICING_ROUND_TYPE_MATH,
        Down = PRICING_ROUND_TYPE_DOWN,
    }
}
