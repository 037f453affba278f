namespace ralraRex.Loyalty
{
    /// <summary>
    /// Карта программы лояльности RapidSoft, предъявленная к чеку: сумма списания баллов
    /// (DiscountSum) передаётся расчёту скидок особым параметром карты.
    /// </summary>
    public class RapidSoftCard : LoyaltyCard
    {
        public RapidSoftCard()
        {
            LoyaltyType = LoyaltyType.RapidSoft;
        }
    }
}
