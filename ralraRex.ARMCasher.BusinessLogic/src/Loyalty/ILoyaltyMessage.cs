namespace ralraRex.Loyalty
{
    /// <summary>
    /// Сообщение программы лояльности кассиру (например, о доступных бонусах покупателя).
    /// </summary>
    public interface ILoyaltyMessage
    {
        string Text { get; }

        /// <summary>Вид сообщения: кассиру (печать в чеке) или покупателю (SMS).</summary>
        LoyaltyMessageType MessageType { get; }
    }
}
