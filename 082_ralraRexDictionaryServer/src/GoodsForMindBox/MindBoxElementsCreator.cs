/*
 * Builds the XML pieces of the MindBox yml catalogue from data that MindBoxRepository loads once.
 * Init fills _data, and each Get*Element method turns one part of that data into an XElement,
 * which the caller writes out in order. Every getter except GetDateAttribute needs Init to have
 * run first. Offer text is passed through RemoveInvalidXmlChars before it becomes content, and
 * optional offer values are left out when null or empty instead of being written as empty
 * elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    internal class MindBoxElementsCreator
    {
        /// <summary>
        /// Null until Init runs; IsInit and CheckInitStatus rely on that null to detect a missing
        /// load.
        /// </summary>
        private MindBoxData _data;
        private readonly MindBoxRepository _repository;

        public bool IsInit
        {
            get { return _data != null; }
        }

        public MindBoxElementsCreator()
        {
            _repository = new MindBoxRepository();
        }

        public void Init()
        {
            // Calling Init again reloads and replaces the data; if LoadData returns null, IsInit
            // stays false.
            _data = _repository.LoadData();
        }
        
        public XAttribute GetDateAttribute()
        {
            // Uses the local clock with minute precision and no time zone, and needs no loaded
            // data.
            return new XAttribute("date", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
        }

        public XElement GetShopNameElement()
        {
            CheckInitStatus();

            return new XElement("name", _data.Shop.ShopName);
        }

        public XElement GetShopCompanyElement()
        {
            CheckInitStatus();

            return new XElement("company", _data.Shop.CompanyName);
        }

        public XElement GetShopUrlElement()
        {
            CheckInitStatus();

            return new XElement("url", _data.Shop.Url);
        }

        public XElement GetCurrenciesElement()
        {
            CheckInitStatus();

            var currencies = new XElement("currencies");
            XElement currencyElement;

            // Each currency becomes a currency element whose id comes from Code and whose rate
            // comes from the integer Rate; an empty list gives an empty currencies element.
            foreach (var c in _data.Currencies)
            {
                currencyElement = new XElement("currency");
                currencies.Add(currencyElement);
                
                currencyElement.Add(new XAttribute("id", c.Code));
                currencyElement.Add(new XAttribute("rate", c.Rate.ToString()));
            }

            return currencies;
        }

        public XElement GetCategoriesElement()
        {
            CheckInitStatus();

            var categories = new XElement("categories");

            foreach (var mindBoxCategory in _data.Categories)
            {
                categories.Add(CreateSingleCategoryElement(mindBoxCategory));
            }

            return categories;
        }

        public XElement GetOffersElement()
        {
            var offers = new XElement("offers");

            // Reads _data without calling CheckInitStatus. Before Init this throws
            // NullReferenceException, not the InvalidOperationException the other getters raise.
            foreach (var o in _data.Offers)
            {
                offers.Add(CreateSingleOfferElement(o));
            }

            return offers;
        }

        private XElement CreateSingleOfferElement(GroupedOffer groupedOffer)
        {
            var element = new XElement("offer");
            // The offer code fills both id and group_id, so each offer forms its own group.
            element.Add(new XAttribute("id", groupedOffer.Offer.Code));
            element.Add(new XAttribute("group_id", groupedOffer.Offer.Code));
            element.Add(new XAttribute("available", groupedOffer.Offer.Available));

            // Guid.Empty entries are skipped, so an offer with no real categories gets no
            // categoryId element at all.
            foreach (var id in groupedOffer.CategoriesIds)
            {
                if (!id.Equals(Guid.Empty))
                {
                    element.Add(new XElement("categoryId", id));
                }
            }

            // name and vendor are always written, as an empty string when the source is null;
            // description is written only when it is non-empty.
            element.Add(new XElement("name", RemoveInvalidXmlChars(groupedOffer.Offer.Name)));
            AddNotNullElement(element, "description", groupedOffer.Offer.Description);
            element.Add(new XElement("vendor", RemoveInvalidXmlChars(groupedOffer.Offer.Vendor)));
            
            // These four params are always present. The two flags become 0 or 1, the tax rate is
            // written through ToString, and the country is cleaned of invalid characters.
            element.Add(GetParamElement("ЖВНЛС", ConverBool(groupedOffer.Offer.IsJNVLS)));
            element.Add(GetParamElement("Страна производитель", RemoveInvalidXmlChars(groupedOffer.Offer.VendorCountry)));
            element.Add(GetParamElement("НДС", groupedOffer.Offer.TaxRate.ToString()));
            element.Add(GetParamElement("рецептурный", ConverBool(groupedOffer.Offer.IsPrescription)));

            // These three params use the void overload and are omitted when their value is null or
            // empty.
            GetParamElement(element, "МНН", groupedOffer.Offer.MNN);
            GetParamElement(element, "группа аналогов", groupedOffer.Offer.AnalogsGroup);
            GetParamElement(element, "маржинальность", groupedOffer.Offer.Marginality);

            return element;
        }

        private void AddNotNullElement(XElement element, string name, string value)
        {
            // The emptiness check runs on the raw value, so a value made only of invalid
            // characters still produces an empty element.
            if (!string.IsNullOrEmpty(value))
            {
                string xmlValidValue = RemoveInvalidXmlChars(value);
                element.Add(new XElement(name, xmlValidValue));
            }
        }

        private XElement CreateSingleCategoryElement(MindBoxCategory group)
        {
            // The name becomes element text without RemoveInvalidXmlChars. The id attribute is
            // always written, but parentId only for non-empty parents, so root categories carry
            // none.
            var element = new XElement("category", group.Name);
            element.Add(new XAttribute("id", group.CategoryId));

            if (group.ParentId != Guid.Empty)
            {
                element.Add(new XAttribute("parentId", group.ParentId));
            }

            return element;
        }

        private void CheckInitStatus()
        {
            if (!IsInit)
            {
                // Raised by each shop, currency and category getter before it touches _data.
                throw new InvalidOperationException("Невозможно выполнить заполнение yml-файла MindBox. Данные по номенклатуре товара не выгружены (Метод Init() не был вызван до начала работы по заполнению файла).");
            }
        }


        private string RemoveInvalidXmlChars(string str)
        {
            // Null or empty input yields an empty string, never null, so the XElement content and
            // Value setters built from it never receive null.
            var resultStr = string.Empty;

            if (!string.IsNullOrEmpty(str))
            {
                // XmlConvert.IsXmlChar tests each UTF-16 unit on its own and rejects surrogate
                // halves. Besides control characters, this also drops characters outside the Basic
                // Multilingual Plane; for example, A, U+0001, B becomes AB.
                var chars = str.Where(ch => XmlConvert.IsXmlChar(ch)).ToArray();
                resultStr = new string(chars);
            }

            return resultStr;
        }



        private string ConverBool(bool val)
        {
            // Maps false to "0" and true to "1" for the flag params.
            if (!val)
            {
                return "0";
            }

            return "1";
        }

        private XElement GetParamElement(string nameVal, string value)
        {
            var element = new XElement("param");
            element.Add(new XAttribute("name", nameVal));
            // The value is set unfiltered, and XElement.Value throws ArgumentNullException on
            // null, so callers must pass a non-null string.
            element.Value = value;
            return element;
        }

        private void GetParamElement(XElement elementToAdd, string attrName, string attrValue)
        {
            // Leaves the param out entirely for null or empty input, unlike the two-argument
            // overload, which always returns an element.
            if (!string.IsNullOrEmpty(attrValue))
            {
                var element = new XElement("param");
                element.Add(new XAttribute("name", attrName));
                element.Value = RemoveInvalidXmlChars(attrValue);

                elementToAdd.Add(element);
            }
        }
    }
}
