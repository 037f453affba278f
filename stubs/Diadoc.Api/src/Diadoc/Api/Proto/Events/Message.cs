// Stand-in for the Diadoc SDK's Message: a message as the service stored it.
namespace Diadoc.Api.Proto.Events
{
    public class Message
    {
        public string MessageId { get; set; }
    }
}
