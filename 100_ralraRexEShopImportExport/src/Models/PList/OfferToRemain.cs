/*
 * Maps an offer's stock remainder; only the nested Store element reaches XML.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    public class OfferToRemain
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances while reading.
        /// </summary>
        public OfferToRemain()
        {
        }

        public OfferToRemain(int quantity, Guid idStrore)
        {
            Quantity = quantity;
            // The Guid is stored as its default hyphenated string, and the same quantity is copied
            // into the store.
            Store = new Store(idStrore.ToString(), quantity);
        }

        /// <summary>
        /// XmlIgnore means only Store.Quantity is written, and later changes to one quantity leave
        /// the other unchanged.
        /// </summary>
        [XmlIgnore]
        public int Quantity { get; set; }
        [XmlElement("Склад")]
        public Store Store { get; set; }
    }
}
