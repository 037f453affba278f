/*
 * Holds one message of an API response: a code, a text, the item's id and guid, a message type and
 * a critical flag.
 */
namespace ralraRex.prinoTo.API.Models
{
    /// <summary>
    /// Сообщение об одной позиции (или обо всей загрузке) в ответе API
    /// </summary>
    public class PrinoToApiMessage
    {
        /// <summary>
        /// Leaves every property at its default: zero code and id, null strings, the default
        /// MessageType and false IsCritical.
        /// </summary>
        public PrinoToApiMessage()
        {
        }

        public PrinoToApiMessage(int code, string message, int itemId, string itemGuid, MessageType messageType, bool isCritical)
        {
            Code = code;
            Message = message;
            ItemId = itemId;
            ItemGuid = itemGuid;
            MessageType = messageType;
            IsCritical = isCritical;
        }

        public int Code { get; set; }

        public string Message { get; set; }

        public int ItemId { get; set; }

        public string ItemGuid { get; set; }

        public MessageType MessageType { get; set; }

        public bool IsCritical { get; set; }
    }
}
