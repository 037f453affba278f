/*
 * Reads every row from the SQL reader into a new KizInfoListRow and appends it to the inherited
 * Collection. Columns are read by name, so the result set must contain each of them.
 */
using System;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;
using ralraRex.SkladAPI.ExchangeEntities;

namespace ralraRex.SkladAPI
{
    public class ItemKizesLoader : GenericCollectionDataLoader<KizInfoListRow>
    {
        protected override void InternalRead(SqlDataReader reader)
        {
            while (reader.Read())
            {
                // Error fields, OP_TYPE, ROW_TS and the lot members are not read, so they keep
                // their default values.
                var item = new KizInfoListRow();
                item.ID_KIZ = Utils.GetLong(reader["ID_KIZ"]);
                item.ID_KIZ_GLOBAL = Utils.GetGuid(reader["ID_KIZ_GLOBAL"]);
                item.BATCH = Utils.GetString(reader["BATCH"]);
                item.GTIN = Utils.GetString(reader["GTIN"]);
                item.GTIN_SGTIN = Utils.GetString(reader["GTIN_SGTIN"]);
                // Checking for DBNull first leaves ID_PARENT null instead of converting a database
                // null.
                var tmp = reader["ID_PARENT"];
                if (tmp != DBNull.Value)
                {
                    item.ID_PARENT = Utils.GetGuid(tmp);
                }
                item.IS_SSCC = Utils.GetBool(reader["IS_SSCC"]);
                item.KIZ = Utils.GetString(reader["KIZ"]);
                item.SGTIN = Utils.GetString(reader["SGTIN"]);
                item.QUANTITY = Utils.GetDecimal(reader["QUANTITY"]);
                // Remain has no DataProperty, so it is assigned here by hand from REMAIN.
                item.Remain = Utils.GetDecimal(reader["REMAIN"]);

                Collection.Add(item);
            }
        }
    }
}
