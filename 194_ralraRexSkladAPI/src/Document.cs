/*
 * Document header record carrying both DataProperty and DataMember on every property. It has local
 * and global ids, the contractor link, supplier sums and optional shipment data.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class Document
    {
        [DataProperty]
        [DataMember]
        public long IdDocument { get; set; }

        /// <summary>
        /// The global id is a string here, the same type as Contractor.IdContractorGlobal.
        /// </summary>
        [DataMember]
        [DataProperty]
        public string IdDocumentGlobal { get; set; }

        [DataProperty]
        [DataMember]
        public DateTime DateModified { get; set; }

        [DataMember]
        [DataProperty]
        public string DocNum { get; set; }

        /// <summary>
        /// The document type is a single byte code, as it is in Movement.
        /// </summary>
        [DataMember]
        [DataProperty]
        public byte DocumentType { get; set; }

        [DataMember]
        [DataProperty]
        public string IdContractorGlobal { get; set; }

        [DataProperty]
        [DataMember]
        public decimal SupplierSum { get; set; }

        [DataMember]
        [DataProperty]
        public decimal SupplierSumVat { get; set; }

        [DataMember]
        [DataProperty]
        public string SupplierInvoiceNumber { get; set; }

        /// <summary>
        /// This is nullable, so a document can have no shipment date, while DateModified always
        /// holds a value.
        /// </summary>
        [DataProperty]
        [DataMember]
        public DateTime? ShipmentDate { get; set; }

        [DataMember]
        [DataProperty]
        public string Comment { get; set; }
    }
}
