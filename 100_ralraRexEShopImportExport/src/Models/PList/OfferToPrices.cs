/*
 * Price offer with two price entries: index 0 holds the regular price and index 1 holds the
 * discounted price. The ignored flat properties write through to those entries, and the price
 * setters also rebuild the display strings.
 */
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    public class OfferToPrices
    {
        private string _currency;
        private string _idOffer;
        private string _idPriceType;
        private string _idPriceTypeDiscount;
        private string _presentation;
        private string _presentationDiscount;
        private decimal _priceSal;
        private decimal _priceSalDiscount;

        /// <summary>
        /// The setters index Prices[0] and Prices[1] directly, so the array must always hold at
        /// least two entries.
        /// </summary>
        public OfferToPrices()
        {
            Prices = new[] { new OfferToPrice(), new OfferToPrice() };
        }

        /// <summary>
        /// Offer ID
        /// </summary>
        [XmlElement("Ид")]
        public string ID_OFFER
        {
            get { return _idOffer; }
            // Offer ids are stored in lower case so that comparisons with other packages do not
            // depend on case.
            set { _idOffer = value.ToLowerInvariant(); }
        }

        [XmlArray("Цены")]
        [XmlArrayItem("Цена")]
        public OfferToPrice[] Prices { get; set; }

        [XmlIgnore]
        public string Presentation
        {
            get { return _presentation; }
            set
            {
                _presentation = value;
                Prices[0].Presentation = _presentation;
            }
        }

        [XmlIgnore]
        public string PresentationDiscount
        {
            get { return _presentationDiscount; }
            set
            {
                _presentationDiscount = value;
                Prices[1].Presentation = _presentationDiscount;
            }
        }

        [XmlIgnore]
        public string IdPriceType
        {
            get { return _idPriceType; }
            set
            {
                _idPriceType = value;
                Prices[0].IdPriceType = _idPriceType;
            }
        }

        [XmlIgnore]
        public string IdPriceTypeDiscount
        {
            get { return _idPriceTypeDiscount; }
            set
            {
                _idPriceTypeDiscount = value;
                Prices[1].IdPriceType = _idPriceTypeDiscount;
            }
        }

        [XmlIgnore]
        public decimal PRICE_SAL
        {
            get { return _priceSal; }
            set
            {
                _priceSal = value;
                Prices[0].PRICE_SAL = _priceSal;
                // The display text uses CURRENCY as it is at this moment, so CURRENCY should be
                // set before PRICE_SAL; 150 with "руб" gives "150 руб. за шт", with the number
                // formatted in the current culture.
                Presentation = string.Format("{0} {1}. за шт", _priceSal, CURRENCY);
            }
        }

        [XmlIgnore]
        public decimal PRICE_SAL_DISCOUNT
        {
            get { return _priceSalDiscount; }
            set
            {
                // A zero discount falls back to the regular price, so PRICE_SAL must be set first;
                // with PRICE_SAL 100 and a discount of 0, both entries hold 100.
                _priceSalDiscount = value != 0 ? value : _priceSal;
                Prices[1].PRICE_SAL = _priceSalDiscount;
                PresentationDiscount = string.Format("{0} {1}. за шт", _priceSalDiscount, CURRENCY);
            }
        }

        [XmlIgnore]
        public string CURRENCY
        {
            get { return _currency; }
            // Updates the currency on both entries but does not rebuild the presentation strings
            // that were already built.
            set
            {
                _currency = value;
                Prices[0].CURRENCY = _currency;
                Prices[1].CURRENCY = _currency;
            }
        }
    }
}
