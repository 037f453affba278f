/*
 * KizInfoListRow describes one KIZ code together with its identifiers, GTIN/SGTIN values, batch,
 * SSCC flag, parent link, error fields and quantities. KizInfoListRowEx extends it with the global
 * ids and type of the document and document item the code belongs to. The base class is filled row
 * by row in ItemKizesLoader.
 */
namespace ralraRex.SkladAPI.ExchangeEntities
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class KizInfoListRow
    {
        /// <summary>
        /// The error flag is a string, not a bool, so callers compare its text.
        /// </summary>
        [DataMember]
        [DataProperty]
        public string IS_ERROR { get; set; }
        [DataMember]
        [DataProperty]
        public string ERROR_INNER { get; set; }
        [DataProperty]
        [DataMember]
        public string ERROR_INNER_NAME { get; set; }

        [DataMember]
        [DataProperty]
        public string ERROR_OUTER { get; set; }

        [DataMember]
        [DataProperty]
        public string ERROR_OUTER_NAME { get; set; }

        [DataProperty]
        [DataMember]
        public long ID_KIZ { get; set; }

        [DataProperty]
        [DataMember]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [DataProperty]
        [DataMember]
        public string KIZ { get; set; }

        [DataProperty]
        [DataMember]
        public string GTIN { get; set; }

        [DataMember]
        [DataProperty]
        public string SGTIN { get; set; }
        [DataMember]
        [DataProperty]
        public string GTIN_SGTIN { get; set; }

        [DataMember]
        [DataProperty]
        public string BATCH { get; set; }

        [DataProperty]
        [DataMember]
        public bool IS_SSCC { get; set; }

        /// <summary>
        /// Nullable, so a row without an error can keep ID_ERROR unset.
        /// </summary>
        [DataMember]
        [DataProperty]
        public int? ID_ERROR { get; set; }

        /// <summary>
        /// Stays null when the source column is DBNull; ItemKizesLoader only assigns it for
        /// non-null values.
        /// </summary>
        [DataMember]
        [DataProperty]
        public Guid? ID_PARENT { get; set; }

        [DataProperty]
        [DataMember]
        public long ROW_TS { get; set; }

        [DataMember]
        [DataProperty]
        public string OP_TYPE { get; set; }

        /// <summary>
        /// QUANTITY is a decimal here, whereas KizContainer.QUANTITY is an int.
        /// </summary>
        [DataMember]
        [DataProperty]
        public decimal QUANTITY { get; set; }

        /// <summary>
        /// ID_LOT, ID_LOT_GLOBAL and Remain have DataMember but no DataProperty, so name-based
        /// column mapping does not set them. ItemKizesLoader fills Remain explicitly from the
        /// REMAIN column.
        /// </summary>
        [DataMember]
        public long ID_LOT { get; set; }

        [DataMember]
        public Guid ID_LOT_GLOBAL { get; set; }

        [DataMember]
        public decimal Remain { get; set; }
    }

    public class KizInfoListRowEx : KizInfoListRow
    {
        [DataMember]
        public Guid ID_DOCUMENT_GLOBAL { get; set; }

        [DataMember]
        public Guid ID_DOCUMENT_ITEM_GLOBAL { get; set; }

        [DataMember]
        public int DOCUMENT_TYPE { get; set; }
    }
}
