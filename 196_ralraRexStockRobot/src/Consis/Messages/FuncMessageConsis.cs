/*
 * Message with id '0' that carries a function code and a success flag.
 */
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Consis.Enums;

namespace ralraRex.StockRobot.Consis.Messages
{
	public class FuncMessageConsis : BaseMessage
	{
		public FuncMessageConsis()
			: base()
		{
			MessageId = '0';
		}

		public FunctionCode FunctionCode { get; set; }

		public bool Successfull { get; set; }
	}
}
