/*
 * Data contract describing one scanned code, a barcode with quantity, operation, SSCC flag, GTIN
 * values and KIZ global id, tied to a document and document item id.
 */
namespace ralraRex.SkladAPI
{

    using ralraRex.MetaData.Server;
    using ralraRex.SkladAPI.ExchangeEntities;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class KizContainer
    {
        [DataMember]
        [DataProperty]
        public Guid PrinotoDocumentId { get; set; }

        [DataProperty]
        [DataMember]
        public Guid PrinotoDocumentItemId { get; set; }

        [DataMember]
        [DataProperty]
        public string BARCODE { get; set; }

        /// <summary>
        /// QUANTITY is an int here, unlike the decimal QUANTITY in KizInfoListRow.
        /// </summary>
        [DataMember]
        [DataProperty]
        public int QUANTITY { get; set; }

        [DataProperty]
        [DataMember]
        public OperationType Operation { get; set; }

        /// <summary>
        /// The SSCC flag uses a different name here than KizInfoListRow.IS_SSCC.
        /// </summary>
        [DataMember]
        [DataProperty]
        public bool IsSSCC { get; set; }

        [DataMember]
        [DataProperty]
        public string GTIN { get; set; }

        [DataProperty]
        [DataMember]
        public string GTIN_SGTIN { get; set; }

        [DataProperty]
        [DataMember]
        public Guid ID_KIZ_GLOBAL { get; set; }

        [DataProperty]
        [DataMember]
        public bool IS_KIZ_UNPACK_RECURSIVE { get; set; }
    }
}
