/*
 * Pairs a long key with a string value as a data contract for service calls.
 */
using System.Runtime.Serialization;

namespace ralraRex.SkladAPI.ExchangeEntities
{
    [DataContract]
    public class LongAndStringPair
    {
        [DataMember]
        public long Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
