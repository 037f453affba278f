/*
 * Reads goods from the reader's first result set into the collection and indexes each one by
 * ID_GOODS. It then attaches barcodes from a second result set by looking up each barcode's goods
 * in that index.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;

namespace ralraRex.SkladAPI
{
    public class GoodsLoader : GenericCollectionDataLoader<Goods>
    {
        protected override void InternalRead(SqlDataReader reader)
        {
            Dictionary<long, Goods> IndexDictionary = new Dictionary<long, Goods>();

            while (reader.Read())
            {
                Goods Current = Create();

                // Dictionary.Add throws on a repeated ID_GOODS, so each goods ID may appear only
                // once in the first set.
                IndexDictionary.Add(Current.ID_GOODS, Current);
                Collection.Add(Current);
            }

            if (!reader.NextResult()) return;

            //Загружаем штрихкоды

            while (reader.Read())
            {
                long ID_GOODS = reader.GetInt64(0);
                string GOOD_CODE = reader.GetString(1);
                // Column 0 holds the goods ID and column 1 the code; an ID missing from the first
                // set throws KeyNotFoundException.
                IndexDictionary[ID_GOODS].AddBarcode(GOOD_CODE);
            } // Чтение данных
        } // InternalRead
    } // GoodsLoader
} // SkladAPI
