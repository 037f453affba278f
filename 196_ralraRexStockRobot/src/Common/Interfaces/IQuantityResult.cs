using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Common.Interfaces
{
    /// <seealso>
    ///    <cref>IQuantityResult</cref>
    /// </seealso>
    public interface IQuantityResult
    {
        /// <seealso cref="IQuantityResult.Lot">
        ///    <cref>IQuantityResult.Lot</cref>
        /// </seealso>
        ILot Lot { get; }
  
        /// <seealso cref="IQuantityResult.Quantity">
        ///    <cref>IQuantityResult.Quantity</cref>
        /// </seealso>
        decimal Quantity { get; }

        /// <seealso cref="IQuantityResult.ResultType">
        ///    <cref>IQuantityResult.ResultType</cref>
        /// </seealso>
        QuantityResultType ResultType { get; }
    }
}
