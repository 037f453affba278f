/*
 * Stock offer that holds a lower-cased offer id and a list of remains per offer, plus a separate
 * quantity field that is not serialized.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    public class OfferToRemains
    {
        private int _quantity;

        private string _idOffer;

        public OfferToRemains()
        {
            // Starts empty so that callers can add remains without a null check.
            Remains = new List<OfferToRemain>();
        }

        /// <summary>
        /// Offer ID
        /// </summary>
        [XmlElement("Ид")]
        public string ID_OFFER
        {
            get
            {
                return _idOffer;
            }
            set
            {
                // Lower-casing keeps ids comparable with the other offer packages.
                _idOffer = value.ToLowerInvariant();
            }
        }

        [XmlArray("Остатки")]
        [XmlArrayItem("Остаток")]
        public List<OfferToRemain> Remains
        {
            get;
            set;
        }

        /// <summary>
        /// QUANTITY is independent of Remains and is not written to XML.
        /// </summary>
        [XmlIgnore]
        public int QUANTITY
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }


    }
}
