/*
 * Two serializable pairs of decimal figures with XML attributes. BonusDualWithId adds a member id
 * and a group flag to a value and a bonus, and QuantityBonusDual pairs a quantity with a bonus.
 */
using System;
using System.Xml.Serialization;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract
{
    [Serializable]
    public class BonusDualWithId
    {
        [XmlProperty]
        public Guid Id { get; set; }

        [XmlProperty]
        public bool IsGroup { get; set; }

        [XmlProperty]
        public decimal Value { get; set; }

        [XmlProperty]
        public decimal Bonus { get; set; }
    }

    [Serializable]
    public class QuantityBonusDual
    {
        [XmlProperty]
        public decimal Quantity { get; set; }

        [XmlProperty]
        public decimal Bonus { get; set; }
    }
}
