using System.Collections.Generic;

namespace ralraRex.Loyalty
{
    /// <summary>
    /// Карта программы лояльности, несущая сообщения программы по чеку.
    /// </summary>
    public interface ILoyaltyMessageList
    {
        IEnumerable<ILoyaltyMessage> GetMessages();
    }
}
