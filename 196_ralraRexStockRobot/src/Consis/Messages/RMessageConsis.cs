/*
 * Message with id 'r' that reports a protocol version and the supported dialogs as strings.
 */
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Consis.Messages
{
public class RMessageConsis : BaseMessage
	{
		public RMessageConsis()
			: base()
		{
			MessageId = 'r';
		}

		public string ProtocolVersion { get; set; }
		public string SupportedDialogs { get; set; }
	}
}
