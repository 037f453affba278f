/*
 * Command that carries a protocol version and supported dialogs. It sets no MessageId of its own.
 */
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Dispenser.Commands
{
	public class RCommandDispenser : BaseCommand
	{
		public string ProtocolVersion { get; set; }
		public string SupportedDialogs { get; set; }
	}
}
