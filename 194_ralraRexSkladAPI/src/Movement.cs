/*
 * Movement record giving a document's ids, creation date, mnemocode, type code and numeric
 * contractor id.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class Movement
    {
        [DataProperty]
        [DataMember]
        public long IdDocument { get; set; }

        [DataMember]
        [DataProperty]
        public string IdDocumentGlobal { get; set; }

        [DataProperty]
        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        [DataProperty]
        public string Mnemocode { get; set; }

        [DataMember]
        [DataProperty]
        public byte DocumentType { get; set; }

        /// <summary>
        /// The contractor is referenced by numeric id here, while Document uses a string global id.
        /// </summary>
        [DataProperty]
        [DataMember]
        public long IdContractor { get; set; }
    }
}
