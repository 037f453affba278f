/*
 * Wraps the order stored procedures: loading an order with its lines, loading lines for a set of
 * goods or for remains, saving, deleting, restoring, and calling the PROC and UNPROC procedures.
 * Each method builds SqlParameters through CustomDataService and runs one procedure. Loads map
 * rows into DRUG_STORE_ORDER or DRUG_STORE_ORDER_ITEM through generic loaders. The nested
 * DrugStoreOrderLoader reads an order from two result sets, the header first and its lines second.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using System.Xml;

namespace ralraRex.DrugStoreOrder.Server
{
    public class DrugStoreOrderBl
    {
        public DRUG_STORE_ORDER Load(Guid id, bool isCopy)
        {
            var loader = CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_LOAD",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, id),
                CustomDataService.CreateNullableSqlParameter("@IS_COPY", System.Data.SqlDbType.Bit, isCopy))
                .AsCustomDataServiceReader<DrugStoreOrderLoader>();
            // Returns null when the header result set has no row, because Single requires exactly
            // one loaded order.
            return loader.Single;
        }

        private List<DRUG_STORE_ORDER_ITEM> LoadItems(XmlDocument doc)
        {
            var loader = CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_ITEM_LOAD_PARAMS",
                CustomDataService.CreateNullableSqlParameter("@XMLPARAMS", System.Data.SqlDbType.NText, doc.InnerXml))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<DRUG_STORE_ORDER_ITEM>>();
            return loader.Collection;
        }

        public List<DRUG_STORE_ORDER_ITEM> LoadItems(List<long> goods)
        {
            // The goods ids are serialized into one XML document, with "ID_GOODS" as the name, so
            // any number of ids reaches the procedure in a single NText parameter.
            var doc = ObjectXmlSerializer.ToXml(goods, "ID_GOODS");
            return LoadItems(doc);
        }

        public void Save(DRUG_STORE_ORDER item)
        {
            // The key is sent as its own parameter, alongside the XML built from the order's
            // XmlProperty members.
            var pKey = CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.IdDrugStoreOrder);
            var doc = ObjectXmlSerializer.ToXml(item);
            CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_SAVE",
                pKey,
                CustomDataService.CreateNullableSqlParameter("@XMLDATA", System.Data.SqlDbType.NText, doc.InnerXml))
                .AsNonQuery();
        }


        public void Delete(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_DEL",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Guid))
                .AsNonQuery();
        }

        public List<DRUG_STORE_ORDER_ITEM> LoadRemains(long itemId)
        {
            var loader = CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_LOAD_REMAINS",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.BigInt, itemId))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<DRUG_STORE_ORDER_ITEM>>();
            return loader.Collection;
        }

        public void Proc(Guid itemId)
        {
            try
            {
                CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_PROC",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, itemId))
                .AsNonQuery();
            }
            catch (SqlException ex)
            {
                // Only a SqlException whose message starts with "50001" is replaced by a plain
                // Exception with a Russian message about insufficient stock; any other
                // SqlException is rethrown with its stack intact.
                if (ex.Message.StartsWith("50001"))
                {
                    throw new Exception("Недостаточно товара на складе");
                }
                else
                {
                    throw;
                }
            }
        }

        public void UnProc(Guid itemId)
        {
            CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_UNPROC",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, itemId))
                .AsNonQuery();
        }

        public void Restore(DataRowItem item)
        {
            CustomDataService.ExecStoredProc("DRUG_STORE_ORDER_RESTORE",
                CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, item.Id))
                .AsNonQuery();
        }

        private class DrugStoreOrderLoader : GenericCollectionDataLoader<DRUG_STORE_ORDER>
        {
            public DRUG_STORE_ORDER Single
            {
                // A count of 0 or more than 1 yields null. Because InternalRead adds at most one
                // order, null in practice means the header result set was empty.
                get { return Collection.Count != 1 ? null : Collection[0]; }
            }

            private List<T> ReadCollection<T>(SqlDataReaderEventArgs e)
                where T : new()
            {
                var loader = new GenericCollectionDataLoader<T>();
                // The nested loader reads the current result set of the same reader, with this
                // loader passed as the sender.
                loader.Read(this, e);
                return loader.Collection;
            }

            protected override void InternalRead(SqlDataReader reader)
            {
                while (reader.Read())
                {
                    var item = Create();
                    Collection.Add(item);
                    // The break stops after the first row, so any further header rows are left
                    // unread and never reach Collection.
                    break;
                }
                if (!reader.NextResult()) return;
                // Lines are read only when a second result set exists and an order was found;
                // otherwise the order is returned with an empty Items list.
                if (Single == null) return;
                var readerArgs = new SqlDataReaderEventArgs(reader);
                Single.Items.AddRange(ReadCollection<DRUG_STORE_ORDER_ITEM>(readerArgs));
            }
        }
    }
}
