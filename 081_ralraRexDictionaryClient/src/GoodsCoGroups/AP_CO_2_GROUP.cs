/*
 * Holds one group row: a global GUID key, a numeric group value and its name, each mapped by
 * DataProperty to a column.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.GoodsCoGroups
{
    public class AP_CO_2_GROUP
    {
        [DataProperty("ID_AP_CO_2_GROUP_GLOBAL")]
        public Guid ID_AP_CO_2_GROUP_GLOBAL { get; set; }
        [DataProperty("APCODE_GROUP")]
        public double APCODE_GROUP { get; set;  }
        [DataProperty("APCODE_NAME")]
        public string APCODE_NAME { get; set;   }      
    }
}
