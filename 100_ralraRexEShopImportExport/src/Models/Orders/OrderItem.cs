/*
 * Maps one order line of a commercial-information XML document onto IOrderItem, using Russian
 * element names for serialization. Ignored properties derive values from the serialized ones.
 * IdPriceListGoodsItem reads a Guid out of Id, Quantity rounds DecimalQuantity, and Type
 * classifies the line from Id and Props, caching the result in _type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.ImportExport.Models.Orders
{
    public class OrderItem : IOrderItem
    {
        /// <summary>
        /// Caches the line type; any value not above zero counts as not yet determined.
        /// </summary>
        private OrderItemType _type;

        /// <summary>
        /// ORDER_DELIVERY - не является товаром.
        /// </summary>
        [XmlElement("Ид")]
        public string Id { get; set; }

        [XmlElement("ИдКаталога")]
        public string CatalogId { get; set; }

        [XmlElement("Наименование")]
        public string Name { get; set; }

        [XmlElement("БазоваяЕдиница")]
        public Unit BaseUnitBlock { get; set; }

        [XmlArrayItem("СтавкаНалога")]
        [XmlArray("СтавкиНалогов")]
        public List<TaxRate> TaxRateList { get; set; }

        [XmlArrayItem("ЗначениеРеквизита")]
        [XmlArray("ЗначенияРеквизитов")]
        public List<NameValuePair> Props { get; set; }

        [XmlElement("ЦенаЗаЕдиницу")]
        public decimal Price { get; set; }

        [XmlElement("Количество")]
        public decimal DecimalQuantity { get; set; }

        [XmlElement("Сумма")]
        public decimal Sum { get; set; }

        [XmlElement("Единица")]
        public Unit UnitBlock { get; set; }

        [XmlElement("Коэффициент")]
        public decimal Coefficient { get; set; }

        [XmlArrayItem("Налог")]
        [XmlArray("Налоги")]
        public List<Tax> TaxBlock { get; set; }

        [XmlArray("Скидки")]
		[XmlArrayItem("Скидка")]
        public List<Discount> Discounts { get; set; }

        /// <summary>
        /// При сдвоенном representation-е обрезать до #
        /// </summary>
        [XmlIgnore]
        public Guid IdPriceListGoodsItem
        {
            get
            {
                // The delivery line carries a fixed marker instead of a Guid, so it maps to
                // Guid.Empty.
                if (Id == "ORDER_DELIVERY")
                    return Guid.Empty;
                // For an Id of the form "<guid>#<suffix>", only the part before the first '#' is
                // parsed; Guid.Parse throws if that part is not a Guid.
                if (Id.Contains("#"))
                {
                    return Guid.Parse(Id.Substring(0, Id.IndexOf('#')));
                }
                Guid g;
                // Any other Id that is not a Guid yields Guid.Empty rather than an exception.
                if (Guid.TryParse(Id, out g))
                    return g;
                return Guid.Empty;
            }
            set { Id = value.ToString(); }
        }

        /// <summary>
        /// Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4; the setter
        /// stores the whole number back as a decimal.
        /// </summary>
        [XmlIgnore]
        public int Quantity { get { return Convert.ToInt32(DecimalQuantity); } set { DecimalQuantity = value; } }

        [XmlIgnore]
        public OrderItemStatus Status { get; set; }

        [XmlIgnore]
        public OrderItemType Type
        {
            get
            {
                // Once a type is computed or assigned, it is returned unchanged and later edits to
                // Id or Props have no effect.
                if (_type > 0)
                    return _type;
                _type = OrderItemType.Good;
                if (Id == "ORDER_DELIVERY")
                {
                    _type = OrderItemType.Delivery;
                }
                else
                {
                    // A line becomes Service when a property named "ТипНоменклатуры" has the value
                    // "Услуга"; otherwise it stays Good.
                    if (Props.Any(p => p.Name == "ТипНоменклатуры" && p.Value == "Услуга"))
                        _type = OrderItemType.Service;
                }

                return _type;
            }
            // Assignment only takes effect while no type is cached, so the first computed or set
            // value wins.
            set { if (_type <= 0) _type = value; }
        }
    }
}
