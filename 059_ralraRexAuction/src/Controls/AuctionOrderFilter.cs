/*
 * Holds a date range and supplier and substance ids as a read-only filter, and round-trips it
 * through ObjectXmlSerializer: ToXML writes the markup, FromXML parses it back.
 */
using System;
using ralraRex.MetaData.Server;
using System.Xml;

namespace ralraRex.Auction.Controls
{
	public class AuctionOrderFilter
	{
	    [XmlProperty("NAME")]
	    public string Name { get { return GetType().Name; } }

	    [XmlProperty]
		public DateTime DATE_FROM { get; private set; }
		[XmlProperty]
		public DateTime DATE_TO { get; private set; }
		[XmlProperty]
		public long ID_SUPPLIER { get; private set; }
		[XmlProperty]
		public long ID_SUBSTANCE { get; private set; }

		public string ToXML()
		{
			return ObjectXmlSerializer.ToXml(this).InnerXml;
		}

		public AuctionOrderFilter(DateTime dateFrom, DateTime dateTo, long supplierId, long substanceId)
		{
			this.DATE_FROM = dateFrom;
			this.DATE_TO = dateTo;
			this.ID_SUPPLIER = supplierId;
			this.ID_SUBSTANCE = substanceId;
		}

		public static AuctionOrderFilter FromXML(string xml)
		{
			var xDoc = new XmlDocument();
			// A null resolver keeps the parser from fetching external entities or DTDs named in
			// the input.
			xDoc.XmlResolver = null;
			xDoc.LoadXml(xml);

			return (AuctionOrderFilter)(ObjectXmlSerializer.FromXml(xDoc, typeof (AuctionOrderFilter)));
		}
	}
}
