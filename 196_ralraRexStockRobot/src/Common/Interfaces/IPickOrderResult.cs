/*
 * Carries the outcome of picking an order as one PickOrderResultType.
 */
using ralraRex.StockRobot.Common.Enum;
using ralraRex.StockRobot.Common.Data.Business;

namespace ralraRex.StockRobot.Common.Interfaces
{
    public interface IPickOrderResult  
    {
        PickOrderResultType ResultType { get; }
    }
}
