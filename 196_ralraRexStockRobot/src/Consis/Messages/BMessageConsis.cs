/*
 * XML-serializable 'b' message describing one barcode: its total quantity, a location count and
 * per-location records that carry capacity and count. ToLot reduces it to a single ILot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.StockRobot.Common.Data.Base;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Interfaces;

namespace ralraRex.StockRobot.Consis.Messages
{
	[Serializable]
	[XmlType("BMsg")]
	public class BMessageConsis : BaseMessage
	{
		[XmlAttribute("TotalQuantity")]
		public int TotalQuantity { get; set; }

		[XmlAttribute("LocationsCount")]
		public int LocationsCount { get; set; }

		[XmlAttribute("Barcode")]
		public string Barcode { get; set; }
    
		[XmlElement("Record")]
		public List<BMessageRecordConsis> Records { get; set; }

		public BMessageConsis() : base()
		{
			MessageId = 'b';
			Records = new List<BMessageRecordConsis>();
		}

    /// <summary>
    /// Quantity comes from TotalQuantity, MaxQuantity is the sum of the record capacities, and
    /// Adresses joins the locations with ";". Example: records (L1, 10) and (L2, 5) give
    /// MaxQuantity 15 and "L1;L2". With no records the result is 0 and "". Record Count is not
    /// used.
    /// </summary>
    public ILot ToLot()
    {
      return new Lot()
      {
        BarCode = this.Barcode,
        Quantity = this.TotalQuantity,
        MaxQuantity = Records.Select(r => r.Capacity).Sum(),
        Adresses = string.Join(";", Records.Select(r => r.Location))
      };
    }
	}

	[Serializable]
	public class BMessageRecordConsis
	{
		[XmlAttribute("Location")]
		public string Location { get; set; }

		[XmlAttribute("Capacity")]
		public int Capacity { get; set; }

		[XmlAttribute("Count")]
		public int Count { get; set; }

		public BMessageRecordConsis()
		{
			Location = string.Empty;
			Capacity = 0;
			Count = 0;
		}
	}
}
