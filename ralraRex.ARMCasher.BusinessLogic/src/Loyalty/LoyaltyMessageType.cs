namespace ralraRex.Loyalty
{
    /// <summary>
    /// Вид сообщения программы лояльности.
    /// </summary>
    public enum LoyaltyMessageType
    {
        /// <summary>Системное сообщение: печатается в конце чека.</summary>
        SystemMessage = 0,

        /// <summary>Сообщение покупателю по SMS.</summary>
        SMS = 1
    }
}
