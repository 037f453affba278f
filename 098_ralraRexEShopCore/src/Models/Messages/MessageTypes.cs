/*
 * Numeric type codes for reserve request, reserve response and remains messages.
 */
namespace ralraRex.EShop.Core.Models.Messages
{
    public enum MessageTypes
    {
        ReserveRequestMessage = 100,
        ReserveResponseMessage = 101,
        RemainsMessage = 150
    }
}
