namespace ralraRex.Loyalty
{
    /// <summary>
    /// Сообщение программы лояльности кассиру (например, о доступных бонусах покупателя).
    /// </summary>
    public interface ILoyaltyMessage
    {
        string Text { get; }
    }
}
