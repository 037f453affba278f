/*
 * Checks two parts of delivery lists. The first test serializes a list holding one document and
 * reads it back. It then parses the separate items XML to see how each document's delivery window,
 * status and id are written. The second test checks which document type the type selector form
 * picks when one type is excluded.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.DeliveryList.Data.Models;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;
using ralraRex.DeliveryList.Views;
using ralraRex.MetaData;
using Xunit;

namespace ralraRex.LabelPrinting.Tests
{
	public class DeliveryListTests
	{
		[Fact]
		public void SavedListCarriesItsDocumentsDeliveryWindows()
		{
			var doc = new DeliveryListDocument
			{
				IdDocument = Guid.NewGuid(), Barcode = "2000000000015", Address = "ул. Ленина, 1",
				DeliveryDate = new DateTime(2024, 5, 6), PeriodFrom = new TimeSpan(10, 0, 0), PeriodTo = new TimeSpan(12, 30, 0),
				Status = DeliveryListDocumentStatus.Returned
			};
			var list = new ralraRex.DeliveryList.Data.Models.DeliveryList
			{
				IdDeliveryList = Guid.Empty, Number = "7", Type = DeliveryListType.EshopOrder, Status = DeliveryListStatus.Opened,
				Items = new List<IDeliveryListDocument> { doc }
			};

			var back = list.Serialize().Deserialize<ralraRex.DeliveryList.Data.Models.DeliveryList>();
			Assert.NotEqual(Guid.Empty, back.IdDeliveryList);
			// The round trip is expected to return Eshop for a list built as EshopOrder, while the
			// number comes back unchanged.
			Assert.Equal(DeliveryListType.Eshop, back.Type);
			Assert.Equal("7", back.Number);

			var items = new XmlDocument();
			// SerializeItems returns an XML string whose root holds one child element per
			// document, so FirstChild is the only document here.
			items.LoadXml(list.SerializeItems());
			XmlNode item = items.DocumentElement.FirstChild;
			Assert.Equal(doc.IdDocument.ToString(), item["IdDocument"].InnerText);
			// Each window end is the delivery date combined with a period: PeriodFrom 10:00 gives
			// 10:00 on that day, and PeriodTo 12:30 gives 12:30. Unspecified mode keeps the parsed
			// value free of any time-zone shift.
			Assert.Equal(new DateTime(2024, 5, 6, 10, 0, 0), XmlConvert.ToDateTime(item["DeliveryTimeFrom"].InnerText, XmlDateTimeSerializationMode.Unspecified));
			Assert.Equal(new DateTime(2024, 5, 6, 12, 30, 0), XmlConvert.ToDateTime(item["DeliveryTimeTo"].InnerText, XmlDateTimeSerializationMode.Unspecified));
			// The status is written by its enum name, and the document's barcode gets no element
			// at all.
			Assert.Equal("Returned", item["Status"].InnerText);
			Assert.Null(item["Barcode"]);
		}

		[Fact]
		public void TypeSelectorOffersOnlyTheTypesLeft()
		{
			// With no argument the selector yields Eshop. Excluding InterfirmMoving leaves
			// EshopOrder. Excluding Eshop makes GetDocumentsType throw, and Assert.Throws requires
			// the exact Exception type.
			using (var form = new DeliveryListTypeSelectorForm())
				Assert.Equal(DeliveryListType.Eshop, form.GetDocumentsType());
			using (var form = new DeliveryListTypeSelectorForm(DeliveryListType.InterfirmMoving))
				Assert.Equal(DeliveryListType.EshopOrder, form.GetDocumentsType());
			using (var form = new DeliveryListTypeSelectorForm(DeliveryListType.Eshop))
				Assert.Throws<Exception>(() => form.GetDocumentsType());
		}
	}
}
