/*
 * Command 'A' that asks for an order: order and output numbers, a priority, a user code and
 * records of barcodes, quantities and indicators. The constructors set defaults so that no string
 * or list starts out null.
 */
using System.Collections.Generic;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Dispenser.Commands
{
	public class ACommandDispenser : BaseCommand
	{
		public int OrderNumber { get; set; }

		public int OutputNumber { get; set; }

		public ACommandPriority Priority { get; set; }

		public string UserCode { get; set; }

		public List<ACommandRecordDispenser> Records { get; set; }
		
		public ACommandDispenser()
			: base()
		{
			MessageId = 'A';
			// A command created without an explicit priority goes out as Medium.
			Priority = ACommandPriority.Medium;
			UserCode = string.Empty;
			Records = new List<ACommandRecordDispenser>();
		}
	}

	public class ACommandRecordDispenser
	{
		public string Barcode7 { get; set; }

		public string Barcode { get; set; }

		public int Quantity { get; set; }

		public int Indicator { get; set; }

		public ACommandRecordDispenser()
		{
			Barcode7 = string.Empty;
			Barcode = string.Empty;
			Quantity = 0;
			Indicator = 0;
		}
	}
}
