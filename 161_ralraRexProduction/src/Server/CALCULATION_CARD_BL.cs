/*
 * Calls stored procedures to load, save, delete and restore calculation cards, and to load a
 * single card item. Load reads the card row from the first result set and its items from the next
 * one through the nested loader. Save sends the whole card as serialized XML, while Delete and
 * Restore pass only the row's Guid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.Production.BusinessObjects;
using System.Data;

namespace ralraRex.Production.Server
{
    public class CALCULATION_CARD_BL
    {
        /// <summary>
        /// Extends the generic loader so one reader fills a card and then appends its item rows
        /// from the following result set.
        /// </summary>
        class CalculationCardLoader : GenericCollectionDataLoader<CALCULATION_CARD>
        {
            readonly GenericCollectionDataLoader<CALCULATION_CARD_ITEM> _itemLoader;

            public CalculationCardLoader()
            {
                _itemLoader = new GenericCollectionDataLoader<CALCULATION_CARD_ITEM>();
            }

            protected override void InternalRead(System.Data.SqlClient.SqlDataReader reader)
            {
                base.InternalRead(reader);
                // With no card row there is nothing to attach items to, so the item result set is
                // left unread.
                if (Single == null) 
                    return;

                // If the procedure returned only one result set, the card keeps whatever Items it
                // already had.
                if (!reader.NextResult()) 
                    return;

                // The same reader, now advanced to the second result set, is handed to the item
                // loader.
                _itemLoader.Read(this, new SqlDataReaderEventArgs(reader));

                // AddRange appends to Items rather than replacing it.
                Single.Items.AddRange(_itemLoader.Collection);
            }
        }

        /// <summary>
        /// Returns the loader's Single, so the result is whatever card row the procedure produced
        /// for this id and copy flag.
        /// </summary>
        public CALCULATION_CARD Load(Guid id, bool isCopy)
        {
            return CustomDataService.ExecStoredProc("USP_CALCULATION_CARD_LOAD",
                 CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, id),
                 CustomDataService.CreateNullableSqlParameter("@IS_COPY", SqlDbType.Bit, isCopy))
                .AsCustomDataServiceReader<CalculationCardLoader>()
                .Single;
        }

        /// <summary>
        /// Looks the item up by goods id and returns the single row read.
        /// </summary>
        public CALCULATION_CARD_ITEM LoadItem(Int64 idGoods)
        {
            return CustomDataService.ExecStoredProc("USP_CALCULATION_CARD_ITEM_LOAD",
           CustomDataService.CreateNullableSqlParameter("@ID_GOODS",  SqlDbType.BigInt, idGoods))
          .AsCustomDataServiceReader<GenericCollectionDataLoader<CALCULATION_CARD_ITEM>>()
          .Single;
        }

        public void Save(CALCULATION_CARD obj)
        {
            CustomDataService.ExecStoredProc("USP_CALCULATION_CARD_SAVE",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, obj.IdGoodsGlobal),
                CustomDataService.CreateNullableSqlParameter("@XMLDATA", SqlDbType.Xml, ObjectXmlSerializer.ToXml(obj).InnerXml)                                                                                                                      
                    ).AsNonQuery();
        }

        public void Delete(DataRowItem item)
        {                         
            CustomDataService.ExecStoredProc("USP_CALCULATION_CARD_DEL",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)
                    ).AsNonQuery();
        }

        public void Restore(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("USP_CALCULATION_CARD_REST",
                CustomDataService.CreateNullableSqlParameter("@ID", SqlDbType.UniqueIdentifier, item.Guid)
                    ).AsNonQuery();
        }
    }

    
}
