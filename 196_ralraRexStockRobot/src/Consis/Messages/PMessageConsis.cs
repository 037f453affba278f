/*
 * Message with id 'p' that carries a barcode, a seven-character-named barcode field and an
 * indicator as strings.
 */
using ralraRex.StockRobot.Common.Data.Base;

namespace ralraRex.StockRobot.Consis.Messages
{
	public class PMessageConsis : BaseMessage
	{
		public string Barcode { get; set; }

		public string Barcode7 { get; set; }

		public string Indicator { get; set; }

		public PMessageConsis()
			: base()
		{
			MessageId = 'p';
		}
	}
}
