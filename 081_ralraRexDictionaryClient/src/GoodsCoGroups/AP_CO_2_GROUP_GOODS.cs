/*
 * Holds one goods entry as a code and name pair, both bound to columns.
 */
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.GoodsCoGroups
{
    public class AP_CO_2_GROUP_GOODS
    {
        [DataProperty("CODE")]
        public string CODE { get; set; }
        [DataProperty("NAME")]
        public string NAME { get; set;   }      
    }
}
