/*
 * Holds the list of data row items that is mapped to XML under the SYNCED_DISCOUNT_TYPES name; the
 * list is created once and only its contents change.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
    class DiscountSyncType
    {
        private readonly List<DataRowItem> _types = new List<DataRowItem>();
        [XmlProperty("SYNCED_DISCOUNT_TYPES")]
        public List<DataRowItem> Types => _types;
    }
}
