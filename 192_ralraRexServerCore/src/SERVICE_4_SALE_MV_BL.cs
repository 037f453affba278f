/*
 * Loads SERVICE_4_SALE_MV records from the MV_SERVICE_4_SALE source through a SqlLoader created
 * once per instance. Records can be found by numeric id or by GUID.
 */
using System;

using ralraRex.MetaData.Server;

namespace ralraRex.Server.Core
{
    public class SERVICE_4_SALE_MV_BL : ServerComponent
    {
        public SERVICE_4_SALE_MV_BL()
        {
            dataService = new DataService_BL();
            loader = new SqlLoader<SERVICE_4_SALE_MV>("MV_SERVICE_4_SALE", dataService);
        }

        public SERVICE_4_SALE_MV Load(long itemId)
        {
            SERVICE_4_SALE_MV service = loader.LoadById(itemId);
            return service;
        }

        public SERVICE_4_SALE_MV Load(Guid lotGuid)
        {
            // The GUID's default hyphenated text is placed inside quotes in a filter on
            // ID_SERVICE_4_SALE.
            string filter = String.Format("ID_SERVICE_4_SALE = '{0}'", lotGuid);
            SERVICE_4_SALE_MV service = loader.LoadByFilter(filter);
            return service;
        }

        private DataService_BL dataService;
        private SqlLoader<SERVICE_4_SALE_MV> loader;
    }
}
