/*
 * Inventory line with store type, goods, series, actual quantity, contractor and optional root
 * lot. Every member is marked XmlProperty rather than DataProperty.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class InventoryItem
    {
        [DataMember]
        [XmlProperty]
        public int StoreType { get; set; }

        [XmlProperty]
        [DataMember]
        public long IdGoods { get; set; }

        [DataMember]
        [XmlProperty]
        public long IdSeries { get; set; }

        [DataMember]
        [XmlProperty("QtyFact", false)]
        public int QtyFact { get; set; }

        /// <summary>
        /// The contractor id is a Guid here, whereas Contractor holds its global id as a string.
        /// </summary>
        [DataMember]
        [XmlProperty]
        public Guid IdContractorGlobal { get; set; }

        [DataMember]
        [XmlProperty]
        public Guid? ID_LOT_GLOBAL_ROOT { get; set; }
    }
}
