/*
 * Serializable pair of a long key and a string value, mapped for data loading and contracts.
 */
using ralraRex.MetaData.Server;
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI.ExchangeEntities
{
    [DataContract]
    public class LongAndStringPair
    {
        [DataMember]
        [DataProperty]
        public long Key { get; set; }
        [DataMember]
        [DataProperty]
        public string Value { get; set; }
    }
}
