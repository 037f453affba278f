/*
 * Store record holding a numeric id and a name, both mapped for loading and serialization.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System.Runtime.Serialization;

    [DataContract]
    public class Store
    {
        [DataMember]
        [DataProperty]
        public long IdStore { get; set; }

        [DataProperty]
        [DataMember]
        public string Name { get; set; }
    }
}
