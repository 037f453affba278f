/*
 * Loads supplier lots from the first result set into the collection and indexes them by
 * ID_LOT_GLOBAL. It then reads child lots from a second result set, taking the child ID from
 * column 0 and the parent's global ID from column 2, and appends each child ID to that lot's
 * LeafList. Without a second set, the lots keep empty leaf lists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.SkladAPI
{
    public class LotDetailsLoader : GenericCollectionDataLoader<LotDetails>
    {
        protected override void InternalRead(SqlDataReader reader)
        {
            Dictionary<Guid, LotDetails> indexDictionary = new Dictionary<Guid, LotDetails>();

            while (reader.Read())
            {
                LotDetails current = Create();

                indexDictionary.Add(current.ID_LOT_GLOBAL, current);
                Collection.Add(current);
            }

            if (!reader.NextResult()) return;

            while (reader.Read())
            {
                long LOT_ID = reader.GetInt64(0);
                Guid LOT_GLOBAL = reader.GetGuid(2);
                // A child row whose column 2 names no lot from the first set stops the whole read
                // with an exception. Lots already added to the collection stay there.
                if (!indexDictionary.ContainsKey(LOT_GLOBAL))
                {
                    throw new Exception("Не по всем дочерним партиям существуют партии поставщика.");
                }
                indexDictionary[LOT_GLOBAL].AddLeafLotId(LOT_ID);
            } // Чтение данных
        } // InternalRead
    } // LotDetailsLoader
} // SkladAPI
