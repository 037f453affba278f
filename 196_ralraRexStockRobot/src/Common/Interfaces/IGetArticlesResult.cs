using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Common.Interfaces
{
    /// <seealso cref="IGetArticlesResult">
    ///    <cref>IGetArticlesResult</cref>
    /// </seealso>
    public interface IGetArticlesResult
    {
        /// <seealso cref="IGetArticlesResult.ResultType">
        ///    <cref>IGetArticlesResult.ResultType</cref>
        /// </seealso>
        GetArticlesResultType ResultType { get; }
    }
}
