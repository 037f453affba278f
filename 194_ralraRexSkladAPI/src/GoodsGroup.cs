/*
 * Goods group record holding a numeric id and a name.
 */
namespace ralraRex.SkladAPI
{
    using ralraRex.MetaData.Server;
    using System.Runtime.Serialization;

    [DataContract]
    public class GoodsGroup
    {
        [DataMember]
        [DataProperty]
        public long Id { get; set; }

        [DataProperty]
        [DataMember]
        public string Name { get; set; }
    }
}
