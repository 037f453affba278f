/*
 * Quantity of one goods item held in one store.
 */
using System;
using System.Xml.Serialization;

namespace ralraRex.EShop.Core.Models.Remains
{
    public class RemainsItem
    {
        public Guid IdStore { get; set; }

        public Guid IdGoods { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// Left out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public Int64 Timestamp { get; set; }
    }
}
