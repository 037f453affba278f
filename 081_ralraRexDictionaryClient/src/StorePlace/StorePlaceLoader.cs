/*
 * Reads a store place and its goods from one multi-result reader. The base loader fills the store
 * place from the first result set, and a nested loader turns the next result set into goods rows.
 */
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using ralraRex.MetaData.Core.Enums;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.StorePlace
{
    public class StorePlaceLoader : GenericCollectionDataLoader<STORE_PLACE>
    {
        protected override void InternalRead(SqlDataReader reader)
        {            
            base.InternalRead(reader);
            // Goods are read only when a second result set exists and the first one produced an
            // item. Otherwise Goods is left as the base loader set it.
            if (!reader.NextResult()) return;
            if (Single == null) return;
            Single.Goods.AddRange(ReadCollection<StorePlaceGoods>(reader));
        }

        /// <summary>
        /// Runs a fresh generic loader over the same reader, positioned at the current result set,
        /// and passes this loader as the event sender.
        /// </summary>
        private List<T> ReadCollection<T>(SqlDataReader reader) where T : new()
        {
            GenericCollectionDataLoader<T> loader = new GenericCollectionDataLoader<T>();
            loader.Read(this, new SqlDataReaderEventArgs(reader));
            return loader.Collection;
        }
    }
}
