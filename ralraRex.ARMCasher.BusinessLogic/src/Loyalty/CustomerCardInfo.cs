namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// Покупатель программы лояльности по карте: идентификатор клиента и последние цифры номера
    /// карты (для показа кассиру).
    /// </summary>
    public class CustomerCardInfo
    {
        public string ClientId { get; set; }

        public string Last4Digit { get; set; }
    }
}
