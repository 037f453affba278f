/*
 * Serializable link between a price list and a store, carrying a priority and a deleted flag.
 */
using System;

namespace ralraRex.PList.Data.Models
{
    [Serializable]
    public class P_LIST_STORE 
    {
        public Guid ID_P_LIST_STORE { get; set; }

        public Guid ID_PLIST { get; set; }

        public long ID_STORE { get; set; }

        public int PRIORITY { get; set; }
        public bool IS_DELETED { get; set; }
    }      

}
