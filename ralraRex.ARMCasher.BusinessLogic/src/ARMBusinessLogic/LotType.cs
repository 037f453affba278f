namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Какие партии показывать в окне подбора.
    /// </summary>
    public enum LotType
    {
        /// <summary>Без отбора.</summary>
        None = 0,
        All = None,

        /// <summary>Обычный подбор (по штрихкоду и наименованию), без отбора.</summary>
        EAN = 1,

        /// <summary>Товары маркетинговых акций ProApteka.</summary>
        ProApteka = 2,

        /// <summary>Товары с предложением ProApteka (компенсируемой скидкой).</summary>
        ProAptekaOffer = 3,

        /// <summary>Товары программы "Моё здоровье".</summary>
        MyHealth = 4,
        MainHealth = MyHealth,

        /// <summary>Товары группы "Биопарк".</summary>
        Biopark = 5,

        /// <summary>Товары с рейтингом (баллами за продажу).</summary>
        Coin = 6
    }
}
