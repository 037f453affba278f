/*
 * Goods card record with pack sizes and weights, producer, country, replacement link, exclusion
 * date, GTIN and a barcode list.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class Goods
    {
        /// <summary>
        /// The serialized member name is IdGoods, while column mapping uses ID_GOODS.
        /// </summary>
        [DataProperty("ID_GOODS")]
        [DataMember(Name = "IdGoods")]
        public long ID_GOODS { get; set; }

        [DataProperty]
        [DataMember]
        public bool CalculateAbc { get; set; }

        [DataMember]
        [DataProperty]
        public decimal PackVolume { get; set; }

        [DataProperty]
        [DataMember]
        public string Country { get; set; }

        [DataProperty]
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        [DataProperty]
        public int PackQuantity { get; set; }

        [DataMember]
        [DataProperty]
        public string Producer { get; set; }

        [DataMember]
        [DataProperty]
        public decimal PackWeight { get; set; }

        [DataProperty]
        [DataMember]
        public bool PlacementInSeries { get; set; }

        /// <summary>
        /// Nullable link to another goods id; it is left unset when no replacement exists.
        /// </summary>
        [DataMember]
        [DataProperty]
        public long? IdGoodsNew { get; set; }

        [DataProperty]
        [DataMember]
        public DateTime? DateExcluded { get; set; }

        /// <summary>
        /// The serializer writes this private list directly. When the data contract serializer
        /// creates the object, field initializers do not run, so the list comes from the serialized
        /// data.
        /// </summary>
        [DataMember]
        private readonly List<string> _barcodes = new List<string>();

        /// <summary>
        /// Only code in this assembly can add barcodes.
        /// </summary>
        internal void AddBarcode(string barcode)
        {
            _barcodes.Add(barcode);
        }
        /// <summary>
        /// Returns a copy, so changing the array does not change the stored list.
        /// </summary>
        public string[] Barcodes { get { return _barcodes.ToArray(); } }

        [DataMember]
        [DataProperty]
        public string GTIN { get; set; }
    }
}
