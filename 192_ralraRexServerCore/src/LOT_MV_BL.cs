/*
 * Loads single LOT_MV records from "MV_LOT" through one SqlLoader built in the constructor, either
 * by numeric key or by the global Guid.
 */
using System;
using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
    public class LOT_MV_BL : ServerComponent
    {
        private DataService_BL dataService;
        private SqlLoader<LOT_MV> loader;

        public LOT_MV_BL() : base()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<LOT_MV>("MV_LOT", dataService);
        }

        public LOT_MV Load(Int64 itemId)
        {
            LOT_MV obj = loader.LoadById(itemId);
            return obj;
        }

        public LOT_MV Load(Guid lotGuid)
        {
            // Guid.ToString() gives the 36-character hyphenated form, which is quoted into the
            // filter text.
            string filter = string.Format("ID_LOT_GLOBAL = '{0}'", lotGuid);

            LOT_MV obj = loader.LoadByFilter(filter);
            return obj;
        }
    }
}
