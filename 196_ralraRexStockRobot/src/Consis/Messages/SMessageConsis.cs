/*
 * Message with id 's' that carries a device state value and an accompanying text.
 */
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Consis.Messages
{
	public class SMessageConsis : BaseMessage
	{
		public SMessageState State { get; set; }

		public string Text { get; set; }

		public SMessageConsis()
			: base()
		{
			MessageId = 's';
		}
	}
}
