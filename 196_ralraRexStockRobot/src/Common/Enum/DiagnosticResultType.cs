/*
 * Diagnostic outcome codes; the values skip 3 to 5 and 7 to 8.
 */
using System;

namespace ralraRex.StockRobot.Common.Enum
{
    public enum DiagnosticResultType{
        Ready = 0, 
        NotReady = 1,
        PartialFailure = 2,
        QueueFull = 6,
        NotConnected = 9,
        OK = Ready // синоним: робот готов
    }
}
