/*
 * Command with message id '0' that carries a function code. The parameterless constructor leaves
 * FunctionCode at its enum default.
 */
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Consis.Enums;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class FuncCommandConsis : BaseCommand
    {
        public FuncCommandConsis()
        {
            MessageId = '0';
        }

        public FuncCommandConsis(FunctionCode code)
        {
            MessageId = '0';
            FunctionCode = code;
        }

        public FunctionCode FunctionCode { get; set; }
    }
}
