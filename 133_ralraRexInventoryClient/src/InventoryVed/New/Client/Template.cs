/*
 * Holds goods, lot, store and store-place filters plus a KIZ_ONLY flag, and writes them as child
 * nodes under a given XML node.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
	public class Template
	{      
        public long ID_GOODS { get; set; }
        public Guid ID_LOT_GLOBAL { get; set; }
		public long ID_STORE { get; set; }
		public Guid ID_STORE_PLACE { get; set; }
		public bool KIZ_ONLY { get; set; }
		
		public void ToXml(XmlNode root)
		{
            // Zero IDs and empty GUIDs count as unset and add no node, so only filled filters are
            // written.
            if (ID_GOODS != 0)
                MetaData.Core.Utils.AddNode(root, "ID_GOODS", ID_GOODS);
            if (ID_LOT_GLOBAL != Guid.Empty)
                MetaData.Core.Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
			if (ID_STORE != 0)
                MetaData.Core.Utils.AddNode(root, "ID_STORE", ID_STORE);
			if (ID_STORE_PLACE != Guid.Empty)
                MetaData.Core.Utils.AddNode(root, "ID_STORE_PLACE", ID_STORE_PLACE);
            // KIZ_ONLY is always written, as "1" or "0", even when false.
            MetaData.Core.Utils.AddNode(root, "KIZ_ONLY", KIZ_ONLY ? "1" : "0");
		}
	}
}
