/*
 * Carries a code and a name, each tied by DataProperty to its column.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.GoodsCoGroups
{
    public class AP_CO_GROUP_GOODS
    {
        [DataProperty("CODE")]
        public string CODE { get; set; }
        [DataProperty("NAME")]
        public string NAME { get; set;   }
    }
}
