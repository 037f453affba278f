/*
 * Contractor record exposed as a data contract. Every property carries both DataProperty, for
 * filling from query columns by name, and DataMember, for serialization.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System.Runtime.Serialization;

    [DataContract]
    public class Contractor
    {
        [DataProperty]
        [DataMember]
        public long IdContractor { get; set; }

        /// <summary>
        /// The global id is held as a string, unlike the numeric IdContractor.
        /// </summary>
        [DataProperty]
        [DataMember]
        public string IdContractorGlobal { get; set; }

        [DataProperty]
        [DataMember]
        public string FullName { get; set; }

        [DataProperty]
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        [DataProperty]
        public string Inn { get; set; }

        [DataMember]
        [DataProperty]
        public string Address { get; set; }

        [DataProperty]
        [DataMember]
        public string Phone { get; set; }

        [DataProperty]
        [DataMember]
        public string Kpp { get; set; }
    }
}
