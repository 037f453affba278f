/*
 * Describes one goods record as a WCF data contract, so DataContractSerializer writes and reads
 * every property marked DataMember by its name. The class holds no logic. Nullable members can
 * arrive as null, meaning no value was sent, while the plain bool and short members always carry a
 * value, defaulting to false or 0.
 */
using ralraRex.MetaData.Core;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ralraRex.SkladAPI.ExchangeEntities
{
    [DataContract]
    public class Goods
    {
        /// <summary>
        /// Nullable, so a record can travel without a numeric id; the string IdGoodsGlobal is a
        /// separate field and nothing here links the two.
        /// </summary>
        [DataMember]
        public long? IdGoods { get; set; }

        [DataMember]
        public string IdGoodsGlobal { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ShortName { get; set; }

        [DataMember]
        public string Barcode { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Null here means no price was supplied, which differs from a price of 0.
        /// </summary>
        [DataMember]
        public decimal? Price { get; set; }

        [DataMember]
        public string GroupIdMaterial { get; set; }

        [DataMember]
        public string MaterialKey { get; set; }

        [DataMember]
        public string OkpdCode { get; set; }

        [DataMember]
        public string CompositionSign { get; set; }

        [DataMember]
        public string TnvedCode { get; set; }

        [DataMember]
        public string CountryOfOriginCode { get; set; }

        [DataMember]
        public bool? PackageBarcodePrintNotRequired { get; set; }

        [DataMember]
        public bool? SeriesPackageRatioPrintNotRequired { get; set; }

        /// <summary>
        /// Upack and OrderQuantity are plain shorts, so a missing element deserializes as 0 and
        /// cannot be told apart from an explicit 0.
        /// </summary>
        [DataMember]
        public short Upack { get; set; }

        [DataMember]
        public short OrderQuantity { get; set; }

        [DataMember]
        public string PackageTypeName { get; set; }

        [DataMember]
        public string VAT { get; set; }

        [DataMember]
        public decimal? WeightBrutto { get; set; }

        [DataMember]
        public decimal? WeightNetto { get; set; }

        [DataMember]
        public bool IdOurGoods { get; set; }

        /// <summary>
        /// A List of KeyValuePair keeps order and allows the same key more than once, unlike a
        /// dictionary, so readers of Others and Gtins must not assume unique keys.
        /// </summary>
        [DataMember]
        public List<KeyValuePair<string, string>> Others { get; set; }
        
        [DataMember]
        public List<KeyValuePair<string, string>> Gtins { get; set; }

        [DataMember]
        public bool IsMarked { get; set; }

        [DataMember]
        public short MarkType { get; set; }

        [DataMember]
        public bool IsRevision { get; set; }
    }
}
