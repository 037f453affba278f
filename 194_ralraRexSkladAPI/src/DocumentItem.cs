/*
 * Document line record linking a global document id to goods, series and lot ids. It also carries
 * availability counts, a numerator/denominator pair and contract-winner ids.
 */
namespace ralraRex.SkladAPI
{
	using ralraRex.MetaData.Server;
    using ralraRex.SkladAPI.ExchangeEntities;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Registers KizInfoListRow as a known type for the data contract serializer when it handles
    /// this class, although no property here is declared with that type.
    /// </summary>
    [KnownType(typeof(KizInfoListRow))]
    [DataContract]
	public class DocumentItem
	{

		[DataProperty]
		[DataMember]
		public string IdDocumentGlobal { get; set; }

        /// <summary>
        /// Only this member and Quantity also carry XmlProperty. The other members are limited to
        /// the data-property and data-contract forms.
        /// </summary>
        [XmlProperty]
        [DataMember]
        [DataProperty]
		public string IdDocumentItemGlobal { get; set; }

        [DataMember]
        [XmlProperty]
        [DataProperty]
		public int Quantity { get; set; }
        
        [DataMember]
        [DataProperty]
        public long IdGoods { get; set; }

        [DataMember]
        [DataProperty]
        public long IdSeries { get; set; }

        [DataProperty]
        [DataMember]
        public long IdLot { get; set; }

        [DataProperty]
        [DataMember]
        public long IdLotFrom { get; set; }
        
        [DataProperty]
        [DataMember]
        public long IdLotTo { get; set; }

        [DataProperty]
        [DataMember]
        public int Accessible { get; set; }

        [DataProperty]
        [DataMember]
        public int Reserve { get; set; }
        
        /// <summary>
        /// Numerator and Denominator are plain ints, and nothing in this class checks them. A zero
        /// Denominator is kept as it is.
        /// </summary>
        [DataProperty]
        [DataMember]
        public int Numerator { get; set; }
        
        [DataProperty]
        [DataMember]
        public int Denominator { get; set; }
        
        [DataProperty]
        [DataMember]
        public bool Balance { get; set; }

        /// <summary>
        /// Both contract-winner ids are non-nullable Guids, so an unset value cannot be told apart
        /// from a stored one by nullability.
        /// </summary>
        [DataMember]
        [DataProperty]
        public Guid IdGosContractWinner { get; set; }

        [DataProperty]
        [DataMember]
        public Guid IdContractWinner { get; set; }

        [DataMember]
        [DataProperty]
        public bool IsKiz { get; set; }

        [DataProperty]
        [DataMember]
        public bool ExistsKiz { get; set; }
    }
}
