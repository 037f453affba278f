/*
 * XML-serializable 'a' message: an order header (order number, output number, state) plus a list
 * of records, each holding a barcode, a quantity and an indicator. SavePickedOrders serializes it
 * whole into its @XML parameter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Enum;

namespace ralraRex.StockRobot.Consis.Messages
{
	[Serializable]
	[XmlType("AMsg")]
	public class AMessageConsis : BaseMessage
	{
		[XmlAttribute("OrderNumber")]
		public int OrderNumber { get; set; }

		[XmlAttribute("OutputNumber")]
		public int OutputNumber { get; set; }

		[XmlAttribute("OrderState")]
		public AMessageState OrderState { get; set; }

		/// <summary>
		/// Each record is written as a repeated Record element directly under AMsg, with no
		/// wrapping list element.
		/// </summary>
		[XmlElement("Record")]
		public List<AMessageRecordConsis> Records { get; set; }

		public AMessageConsis()
			: base()
		{
			MessageId = 'a';
			// Starting with an empty list lets callers add records without a null check.
			Records = new List<AMessageRecordConsis>();
		}
	}

	[Serializable]
	public class AMessageRecordConsis
	{
		[XmlAttribute("Barcode")]
		public string Barcode { get; set; }

		[XmlAttribute("Quantity")]
		public int Quantity { get; set; }

		[XmlAttribute("Indicator")]
		public int Indicator { get; set; }

		public AMessageRecordConsis()
		{
			Barcode = String.Empty;
			Quantity = 0;
			Indicator = 0;
		}
	}
}
