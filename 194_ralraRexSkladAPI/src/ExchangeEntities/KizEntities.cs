/*
 * Defines the row exchanged for each Kiz record. KizInfoListRow carries ids, timestamps, the
 * owning document and raw binary data, and KizInfoListRowEx adds global Guid ids for lot, document
 * and item. Only DataMember properties travel.
 */
using System;
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI.ExchangeEntities
{
    [DataContract]
    public class KizInfoListRow
    {
        [DataMember]
        public long TimeStamp { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public short KizType { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// DataContractSerializer sends this as a base64 string in XML; null and an empty array
        /// stay distinct.
        /// </summary>
        [DataMember]
        public byte[] TlvBinaryData { get; set; }

        [DataMember]
        public int? Quantity { get; set; }

        /// <summary>
        /// Null when the row has no parent; ParentTimeStamp is nullable alongside it.
        /// </summary>
        [DataMember]
        public Guid? ParentId { get; set; }

        [DataMember]
        public bool IsKizShipment { get; set; }

        [DataMember]
        public long? ParentTimeStamp { get; set; }

        [DataMember]
        public long? IdDocument { get; set; }

        [DataMember]
        public long? IdDocumentItem { get; set; }

        [DataMember]
        public short DocumentType { get; set; }
    }

    /// <summary>
    /// The serializer writes the inherited KizInfoListRow members first, then these three.
    /// </summary>
    [DataContract]
    public class KizInfoListRowEx : KizInfoListRow
    {
        [DataMember]
        public Guid? LotIdGlobal { get; set; }

        [DataMember]
        public Guid? IdDocumentGlobal { get; set; }

        [DataMember]
        public Guid? IdDocumentItemGlobal { get; set; }
    }
}
