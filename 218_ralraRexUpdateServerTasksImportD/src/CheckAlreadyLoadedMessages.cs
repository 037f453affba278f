/*
 * Carries a message and an optional warning, both fixed at construction; the checks treat null and
 * "" alike, and the object counts as empty only when both texts are.
 */
namespace ralraRex.UpdateServer.Tasks.ImportDigitalInvoice
{
    internal class CheckAlreadyLoadedMessages
    {
        public CheckAlreadyLoadedMessages(string message, string warning = "")
        {
            Message = message;
            WarningMessage = warning;
        }

        public bool IsEmpty => IsMessageEmpty && IsWarningEmpty;

        public bool IsMessageEmpty => string.IsNullOrEmpty(Message);

        public bool IsWarningEmpty => string.IsNullOrEmpty(WarningMessage);

        public string Message { get; private set; }

        public string WarningMessage { get; private set; }
    }
}
