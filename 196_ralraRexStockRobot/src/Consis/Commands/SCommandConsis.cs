/*
 * Command with message id 'S' that has no properties of its own.
 */
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class SCommandConsis : BaseCommand
    {
        public SCommandConsis()
        {
            MessageId = 'S';
        }
    }
}
