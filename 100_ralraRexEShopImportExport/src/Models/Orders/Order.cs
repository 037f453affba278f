/*
 * An order that is read from and written to XML and also exposed through IOrder. The XML-mapped
 * properties carry numbers, dates as strings, amounts, contractors, taxes, items, discounts and
 * requisite values. Properties marked XmlIgnore hold payment, delivery, status, region, delivery
 * point, persons and manager data, none of which appears in the XML. The explicit IOrder members
 * convert between these concrete lists and lists typed by interface.
 */
using System;
using System.Linq;
using ralraRex.EShop.ImportExport.Models.Contractors;
using System.Collections.Generic;
using System.Xml.Serialization;
using ralraRex.EShop.Interfaces.Interfaces;
using Newtonsoft.Json;

namespace ralraRex.EShop.ImportExport.Models.Orders
{
	public class Order : IOrder
	{
		[XmlElement("Ид")]
		public string Id { get; set; }

		[XmlElement("Номер")]
		public string Number { get; set; }

		[XmlElement("Номер1С")]
		public string Number1C { get; set; }

		[XmlElement("Дата")]
		// дата заказа
		public string Date { get; set; }

		[XmlElement("Дата1С")]
		// дата заказа см/время
		public string Date1C { get; set; }

		[XmlElement("ПометкаУдаления")]
		public bool DeletionFlag { get; set; }

		[XmlElement("ХозОперация")]
		public string BusinessTransaction { get; set; }

		[XmlElement("Основание")]
		public string Сause { get; set; }

		[XmlElement("Роль")]
		public string Role { get; set; }

		[XmlElement("Валюта")]
		public string Currency { get; set; }

		[XmlElement("Курс")]
		public decimal Rate { get; set; }

		[XmlElement("Сумма")]
		public decimal Sum { get; set; }

		[XmlElement("НомерВерсии")]
		public string VersionNumber { get; set; }

		[XmlArray("Контрагенты")]
		[XmlArrayItem("Контрагент")]
		public List<Contractor> ContractorList { get; set; }

		[XmlElement("Время")]
		public string Time { get; set; }

		[XmlElement("Комментарий")]
		public string Comment { get; set; }

		[XmlArray("Налоги")]
		[XmlArrayItem("Налог")]
		public List<Tax> TaxBlock { get; set; }

		/// <summary>
		/// JsonProperty keeps the items in JSON, while the IOrder.Items view of the same list is
		/// JsonIgnore, so items are serialized only once.
		/// </summary>
		[XmlArray("Товары")]
		[XmlArrayItem("Товар")]
		[JsonProperty]
		public List<OrderItem> OrderItems { get; set; }

		[XmlArray("Скидки")]
		[XmlArrayItem("Скидка")]
		public List<Discount> Discounts { get; set; }

		[XmlArray("ЗначенияРеквизитов")]
		[XmlArrayItem("ЗначениеРеквизита")]
		public List<NameValuePair> Props { get; set; }

		[XmlIgnore]
		public OrderPaymentType PaymentType { get; set; }

		[XmlIgnore]
		public OrderDeliveryType DeliveryType { get; set; }

		/// <summary>
		/// The getter returns a new list, so adding to it leaves Persons unchanged. The setter's
		/// Cast throws InvalidCastException if any element is not a Person. A null Persons or a
		/// null value makes Cast throw ArgumentNullException.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		List<IPerson> IOrder.Persons
		{
			get { return Persons.Cast<IPerson>().ToList(); }
			set { Persons = value.Cast<Person>().ToList(); }
		}

		[XmlIgnore]
		public OrderStatus Status { get; set; }

		[XmlIgnore]
		public Guid IdIncomingData { get; set; }

		[XmlIgnore]
		public DateTime? DeliveryDateFrom{ get; set; }

		[XmlIgnore]
		public DateTime? DeliveryDateTo { get; set; }

		[XmlIgnore]
		public Guid? IdEshopRegion { get; set; }

		[XmlIgnore]
		public Guid IdDeliveryPoint { get; set; }

		/// <summary>
		/// Same conversion as IOrder.Persons, applied to OrderItems and OrderItem.
		/// </summary>
		[XmlIgnore]
		[JsonIgnore]
		List<IOrderItem> IOrder.Items
		{
			get
			{
				return OrderItems.Cast<IOrderItem>().ToList();
			}
			set
			{
				OrderItems = value.Cast<OrderItem>().ToList();
			}
		}
		[XmlIgnore]
		public Guid PrinoToId { get; set; }

		[XmlIgnore]
		public List<Person> Persons { get; set; }

		[XmlIgnore]
		public string ManagerName { get; set; }
	}
}
