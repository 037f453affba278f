/*
 * Command with message id 'B' that carries one barcode, which stays null until it is set.
 */
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class BCommandConsis : BaseCommand
    {
        public BCommandConsis()
        {
            MessageId = 'B';
        }

        public string Barcode { get; set; }
    }
}
