/*
 * Wraps a diagnostic outcome as a single read-only DiagnosticResultType value.
 */
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Common.Interfaces
{
    /// <seealso>
    ///    <cref>IDiagnosticResult</cref>
    /// </seealso>
    public interface IDiagnosticResult
    {
        DiagnosticResultType ResultType { get; }
    }
}
