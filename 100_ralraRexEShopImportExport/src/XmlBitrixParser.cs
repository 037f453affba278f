/*
 * Turns the XML returned by the site's order query into order models. XmlSerializer reads the
 * whole document into OrdersRoot. Each order then gets non-null item and person lists and a
 * status. Persons are built from the order's contractors, with email, phone and address taken from
 * their contact data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.ImportExport.Models.Contractors;
using ralraRex.EShop.ImportExport.Models.Orders;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.ImportExport
{
    /// <summary>
    /// Разбор заказов, полученных с сайта («КоммерческаяИнформация» с документами-заказами):
    /// покупатели заказа — его контрагенты, статус — реквизит «Статуса заказа ИД», тот же, что
    /// пишет выгрузка заказов на сайт.
    /// </summary>
    public class XmlBitrixParser : IXmlBitrixParser
    {
        private const string StatusProp = "Статуса заказа ИД";

        private readonly IStatusConverter _statusConverter;

        public XmlBitrixParser(IStatusConverter statusConverter)
        {
            _statusConverter = statusConverter;
        }

        public IList<Order> Parse(string xml)
        {
            OrdersRoot root;
            using (var reader = new StringReader(xml))
                root = (OrdersRoot)new XmlSerializer(typeof(OrdersRoot)).Deserialize(reader);

            // A document without orders yields an empty list, not null.
            var orders = root.OrderList ?? new List<Order>();
            foreach (var order in orders)
            {
                order.OrderItems = order.OrderItems ?? new List<OrderItem>();
                order.Persons = (order.ContractorList ?? new List<Contractor>()).Select(ToPerson).ToList();

                var status = (order.Props ?? new List<Models.NameValuePair>()).FirstOrDefault(p => p.Name == StatusProp);
                // Without the status property the order is Created; otherwise the property value
                // goes through the status converter.
                order.Status = status == null ? OrderStatus.Created : _statusConverter.ConvertToPrinotoStatus(status.Value);
            }
            return orders;
        }

        private static Person ToPerson(Contractor contractor)
        {
            var contacts = contractor.ContactList ?? new List<Contact>();
            // The email contact type must match exactly, while any type starting with "Телефон"
            // counts as a phone. The first match wins, and null is used when there is none. Every
            // person is typed as a common physical person, whatever the XML holds.
            return new Person
            {
                Id = contractor.Id,
                Name = contractor.Name,
                FullName = contractor.FullName,
                Email = contacts.Where(c => c.Type == "Электронная почта").Select(c => c.Value).FirstOrDefault(),
                Phone = contacts.Where(c => c.Type != null && c.Type.StartsWith("Телефон")).Select(c => c.Value).FirstOrDefault(),
                Address = contractor.AddressBlock != null ? contractor.AddressBlock.View : null,
                Type = PersonType.CommonPhysPerson,
            };
        }
    }
}
