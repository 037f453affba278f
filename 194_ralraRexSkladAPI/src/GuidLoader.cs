/*
 * Fills the collection with the GUID in column 0 of each row of the reader's first result set and
 * never reads later result sets.
 */
using System;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;

namespace ralraRex.SkladAPI
{
    public class GuidLoader : GenericCollectionDataLoader<Guid>
    {
        protected override void InternalRead(SqlDataReader reader)
        {
            while (reader.Read())
            {
                Guid ID_GUID = reader.GetGuid(0);
                Collection.Add(ID_GUID);
            } // Чтение данных

        } // InternalRead
    } // GuidLoader
}
