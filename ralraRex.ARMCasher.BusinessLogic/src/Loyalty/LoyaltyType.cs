namespace ralraRex.Loyalty
{
    /// <summary>
    /// Программа лояльности; число — код типа клиента программы в процессинге (CLIENT_ID_TYPE).
    /// Синонимы — имена, которыми программу называют вызывающие.
    /// </summary>
    public enum LoyaltyType
    {
        NotSupported = 0,
        Domestic = 1,
        Mobile = 2,
        LSPoint = 3,
        LsPoint = LSPoint,
        IBox = 4,
        RapidSoft = 5,
        Sberbank = 6,
        Sber = Sberbank,
        SpecialCardSberbank = 7,
        InternalCardSberbank = 8,
        Golden = 9,
        GoldenMiddle = 10,
        Mindbox = 11,
        Svyazny = 12,
        Wallet = 13,
        Vitamin = 14,
        GMCard = 15,
        Splay = 16,
        ProApteka = 17,
        IdecicMyHealth = 18,
        AcquiringLoyalty = 19
    }
}
