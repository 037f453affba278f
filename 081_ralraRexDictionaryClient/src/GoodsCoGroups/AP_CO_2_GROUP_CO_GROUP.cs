/*
 * Holds one row mapping a global GUID key, a numeric group value, a name and a reason text to the
 * same-named data columns through DataProperty.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.GoodsCoGroups
{
    public class AP_CO_2_GROUP_CO_GROUP
    {
        [DataProperty("ID_CO_GROUP_GLOBAL")]
        public Guid ID_CO_GROUP_GLOBAL { get; set; }
        [DataProperty("AS_APCODE_GROUP")]
        public double AS_APCODE_GROUP { get; set;  }
        [DataProperty("AS_APCODE_NAME")]
        public string AS_APCODE_NAME { get; set;   }
        [DataProperty("CO_REASON")]
        public string CO_REASON { get; set;   }
    }
}
