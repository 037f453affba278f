/*
 * Command with message id 'R' that carries a protocol version and the supported dialogs as
 * strings, both null until set.
 */
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Consis.Commands
{
    public class RCommandConsis : BaseCommand
    {
        public RCommandConsis()
        {
            MessageId = 'R';
        }

        public string ProtocolVersion { get; set; }
        
        public string SupportedDialogs { get; set; }
    }
}
