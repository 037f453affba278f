/*
 * Holds a list of data rows tagged with the XmlProperty name INTERNET_ORDER_LOT_STORE_TYPES; the
 * list is created once and callers change only its contents.
 */
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core
{
    internal class StoreTypeInternetOrderLot
    {
        private readonly List<DataRowItem> _types = new List<DataRowItem>();

        [XmlProperty("INTERNET_ORDER_LOT_STORE_TYPES")]
        public List<DataRowItem> Types
        {
            get { return _types; }
        }
    }
}
