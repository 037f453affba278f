/*
 * Exercises the exchange with the site in both directions. XmlBitrixExporter turns the orders of a
 * fake IOrdersDataManager into XML, and IncomingDataProcessor feeds that XML through
 * XmlBitrixParser into a fake order queue, marking each incoming record processed. The fakes keep
 * what they receive in public lists so the tests can assert on them. StatusConverter, which both
 * the exporter and the parser use, is also checked on its own for its many-to-one mapping.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.ImportExport;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Managers;
using ralraRex.EShop.ImportExport.Models.IncomingData;
using ralraRex.EShop.ImportExport.Models.Orders;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.Messaging.Interfaces.Infrastructure;
using Xunit;

namespace ralraRex.EShop.Tests
{
	public class BitrixExchangeTests
	{
		/// <summary>
		/// Serves a single shipping order with one person and one line: 2 items at 125, for a sum
		/// of 250. The values read back can be checked against it, and the order id passed in is
		/// ignored.
		/// </summary>
		private class Orders : IOrdersDataManager
		{
			public readonly Guid IdOrder = Guid.NewGuid();

			public List<Order> GetOrders(long databaseTimestamp)
			{
				return new List<Order> { new Order { PrinoToId = IdOrder, Id = "1001", Number = "1001", Sum = 250m, Status = OrderStatus.Shipping } };
			}

			public List<Person> GetOrderPersons(Guid orderId)
			{
				return new List<Person> { new Person { Id = "P1", Name = "Иванов", FullName = "Иванов Иван", Email = "i@example.org", Phone = "+70000000000" } };
			}

			public List<OrderItem> GetOrderItems(Guid orderId)
			{
				return new List<OrderItem> { new OrderItem { Id = Guid.NewGuid().ToString(), Price = 125m, DecimalQuantity = 2, Sum = 250m } };
			}
		}

		/// <summary>
		/// Hands the processor whatever is put in Data and records each id passed to UpdateStatus,
		/// which is how the tests see that a record was marked processed.
		/// </summary>
		private class Incoming : IIncomingDataManager
		{
			public readonly List<IncomingData> Data = new List<IncomingData>();
			public readonly List<Guid> Processed = new List<Guid>();

			public IEnumerable<IncomingData> GetData() { return Data; }
			public void UpdateStatus(Guid id) { Processed.Add(id); }
		}

		private class Queue : IQueue<IOrder>
		{
			public readonly List<IOrder> Items = new List<IOrder>();
			public void Push(IOrder message) { Items.Add(message); }
			public IOrder Pop() { return null; }
		}

		[Fact]
		public void OrderSentToTheSiteIsReadBackIntoTheOrderQueue()
		{
			var orders = new Orders();
			var exporter = new XmlBitrixExporter(new CatalogsDataManager(), orders, new ReferencesDataManager(),
				new EmptyBitrixConfiguration { DefaultCurrency = "RUB", RootSchemaVersion = "2.08" }, new StatusConverter());

			// The timestamp 0 is passed straight to GetOrders, which returns the same order
			// whatever it is given.
			string xml = exporter.ExportOrders(0);

			Assert.Contains("КоммерческаяИнформация", xml);
			var incoming = new Incoming();
			var data = new IncomingData { Id = Guid.NewGuid(), Data = xml };
			incoming.Data.Add(data);
			var queue = new Queue();

			// Process parses each record, pushes its orders into the queue and reports the
			// record's id through UpdateStatus.
			new IncomingDataProcessor(queue, incoming, new XmlBitrixParser(new StatusConverter())).Process();

			IOrder order = Assert.Single(queue.Items);
			Assert.Equal("1001", order.Id);
			Assert.Equal(OrderStatus.Shipping, order.Status);
			Assert.Equal(250m, order.Sum);
			// Each order pushed carries the id of the incoming record it was parsed from.
			Assert.Equal(data.Id, order.IdIncomingData);
			// The DecimalQuantity of 2 on the exported line comes back as Quantity.
			Assert.Equal(2, order.Items[0].Quantity);
			IPerson person = Assert.Single(order.Persons);
			Assert.Equal("i@example.org", person.Email);
			Assert.Equal("+70000000000", person.Phone);
			Assert.Equal(new[] { data.Id }, incoming.Processed);
		}

		[Fact]
		public void UnparsableIncomingDataIsMarkedProcessedWithoutOrders()
		{
			var incoming = new Incoming();
			// Text that isn't XML yields no order, yet the record is still marked processed.
			incoming.Data.Add(new IncomingData { Id = Guid.NewGuid(), Data = "<не xml" });
			var queue = new Queue();

			new IncomingDataProcessor(queue, incoming, new XmlBitrixParser(new StatusConverter())).Process();

			Assert.Empty(queue.Items);
			Assert.Single(incoming.Processed);
		}

		[Fact]
		public void SiteStatusCodesMapManyToOne()
		{
			var converter = new StatusConverter();

			// Annulled goes out as "O", but "O" comes back as Canceled, so a round trip doesn't
			// return the status sent; likewise CompletePaymentPartial returns as CompletePayment.
			Assert.Equal("O", converter.ConvertToBitrixStatus(OrderStatus.Annulled));
			Assert.Equal(OrderStatus.Canceled, converter.ConvertToPrinotoStatus("O"));
			Assert.Equal(OrderStatus.CompletePayment, converter.ConvertToPrinotoStatus(converter.ConvertToBitrixStatus(OrderStatus.CompletePaymentPartial)));
			// Codes and statuses with no mapping, such as "Z" and New, throw
			// ArgumentOutOfRangeException rather than falling back to a default.
			Assert.Throws<ArgumentOutOfRangeException>(() => converter.ConvertToPrinotoStatus("Z"));
			Assert.Throws<ArgumentOutOfRangeException>(() => converter.ConvertToBitrixStatus(OrderStatus.New));
		}

		[Fact]
		public void ADeliveredOrderComesBackFromTheSite()
		{
			Assert.Equal(OrderStatus.Delivered, new StatusConverter().ConvertToPrinotoStatus("D"));
		}
	}
}
