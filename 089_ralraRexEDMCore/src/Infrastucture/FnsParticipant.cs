namespace ralraRex.EDM.Core.Infrastucture
{
    /// <summary>
    ///     Идентификаторы участников ЭДО (ФНС) отправителя и получателя; передаются XML-отчётам в JSON
    /// </summary>
    public class FnsParticipant
    {
        public FnsParticipant(string senderId, string recipientId)
        {
            SenderId = senderId;
            RecipientId = recipientId;
        }

        public string SenderId { get; private set; }

        public string RecipientId { get; private set; }
    }
}
