namespace ralraRex.Loyalty
{
    /// <summary>
    /// Сведения о карте покупателя в программе лояльности, полученные от программы.
    /// </summary>
    public class LoyaltyCardInfo
    {
        /// <summary>Баланс (бонусы) на карте.</summary>
        public decimal Balance { get; set; }

        public string CardNumber { get; set; }

        /// <summary>Имя владельца карты.</summary>
        public string ClientName { get; set; }
    }
}
