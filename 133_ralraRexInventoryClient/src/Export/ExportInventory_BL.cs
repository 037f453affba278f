/*
 * Loads one store's inventory rows for export by running a stored procedure and mapping its single
 * result table into typed rows.
 */
using System.Collections.Generic;
using System.Data;
using NLog;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Inventory.Client.Export
{
    /// <summary>
    /// Класс для работы с  экспортом карточек склада
    /// </summary>
    public class ExportInventory_BL
    {
        DataService_BL dataService = new DataService_BL();

        public List<INVENTORY_DATA_ROW> ExportInventoryData(long idStore, bool remainsOnly)
        {
            ralraRex.MetaData.Server.SqlLoader<INVENTORY_DATA_ROW> loader = new ralraRex.MetaData.Server.SqlLoader<INVENTORY_DATA_ROW>(dataService);

            // Only a long and a 0/1 flag are formatted into the command; for example, store 5 with
            // remainsOnly true gives @ID_STORE=5, @ONLY_REMAINS=1.
            string sql = string.Format("EXEC USP_INVENTORY_DATA_EXPORT @ID_STORE={0}, @ONLY_REMAINS={1}", idStore, remainsOnly ? 1 : 0);

            DataSet ds = dataService.Execute(sql);

            if (ds != null && ds.Tables.Count == 1)
            {
                return loader.GetList(ds.Tables[0]);
            }
            // Returns null rather than an empty list when no result comes back or it has more than
            // one table, so callers must check for null.
            return null;
        }
    }
}
