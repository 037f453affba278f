/*
 * Lot record with goods, series, store, document number, availability and reserve counts, balance
 * flag, contract-winner ids and a numerator/denominator pair. Every property carries DataProperty
 * and DataMember.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class Lot
    {
        [DataProperty]
        [DataMember]
        public long IdLot { get; set; }

        [DataProperty]
        [DataMember]
        public long IdGoods { get; set; }

        [DataProperty]
        [DataMember]
        public long IdSeries { get; set; }

        [DataMember]
        [DataProperty]
        public string DocNum { get; set; }

        /// <summary>
        /// Accessible and Reserve are ints with no range checks here. DocumentItem has members with
        /// the same names and types.
        /// </summary>
        [DataMember]
        [DataProperty]
        public int Accessible { get; set; }

        [DataMember]
        [DataProperty]
        public int Reserve { get; set; }

        [DataProperty]
        [DataMember]
        public long IdStore { get; set; }

        [DataProperty]
        [DataMember]
        public bool Balance { get; set; }

        [DataMember]
        [DataProperty]
        public Guid IdGosContractWinner { get; set; }

        [DataProperty]
        [DataMember]
        public Guid IdContractWinner { get; set; }
        
        /// <summary>
        /// Nothing here guards against a zero Denominator.
        /// </summary>
        [DataMember]
        [DataProperty]
        public int Numerator { get; set; }
        
        [DataMember]
        [DataProperty]
        public int Denominator { get; set; }
    }
}
