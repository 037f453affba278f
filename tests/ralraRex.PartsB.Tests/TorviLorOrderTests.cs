/*
 * Serializes a TORVILOR order with ObjectXmlSerializer.ToXml. It checks that the XML root carries
 * the customer, the user and each line as an ITEM element, while the document number, the state
 * and the goods name are left out.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.TorviLor.Server;
using Xunit;

namespace ralraRex.PartsB.Tests
{
	public class TorviLorOrderTests
	{
		[Fact]
		public void TheSavedOrderCarriesTheCustomerAndLinesButNotTheStoredNumberOrState()
		{
			// TorviLorBl.Save sends this document as @XMLDATA to TORVILOR_SAVE.
			var order = new TORVILOR { IdContractor = 7, DocNum = "15", DocState = "PROC", UserName = "Иванов", Comment = "к 18:00" };
			order.Items.Add(new TORVILOR_ITEM { IdGoods = 101, Goods = "Аспирин", Price = 120.5m, Quantity = 2 });

			XmlDocument xml = ObjectXmlSerializer.ToXml(order);

			Assert.Equal("7", xml.SelectSingleNode("/XML/ID_CONTRACTOR").InnerText);
			Assert.Equal("Иванов", xml.SelectSingleNode("/XML/USER_NAME").InnerText);
			Assert.Null(xml.SelectSingleNode("/XML/DOC_NUM"));
			Assert.Null(xml.SelectSingleNode("/XML/DOC_STATE"));
			// Each order line becomes an ITEM child of the root. Its fields are upper-case element
			// names, such as ID_GOODS and QUANTITY.
			XmlNode item = xml.SelectSingleNode("/XML/ITEM");
			Assert.Equal("101", item.SelectSingleNode("ID_GOODS").InnerText);
			Assert.Equal("2", item.SelectSingleNode("QUANTITY").InnerText);
			// Only the goods id is sent for a line; the Goods name must not appear.
			Assert.Null(item.SelectSingleNode("GOODS"));
		}
	}
}
