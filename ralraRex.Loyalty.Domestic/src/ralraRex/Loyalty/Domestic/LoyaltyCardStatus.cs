namespace ralraRex.Loyalty.Domestic
{
    /// <summary>
    /// Состояние карты лояльности; в БД хранится числом (CARD_STATUS).
    /// </summary>
    public enum LoyaltyCardStatus
    {
        /// <summary>
        /// Карты с таким штрихкодом нет (в БД такого значения нет).
        /// </summary>
        NotExists = -1
    }
}
