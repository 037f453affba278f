/*
 * Data access for price lists over SQL Server: each public method runs one stored procedure or
 * query and maps the returned tables with SqlLoader or a data reader. Load and LoadItems join item
 * rows to their price rows by ID_PRICE_LIST_ITEM and derive PRICE_SAL0. Save sends the list header
 * as XML, while its items go by bulk copy into a #items temp table on the same connection as the
 * save procedure. UnloadAll reads lists and their items from one reader, then calls
 * PriceListExport per list. PriceListExport writes a semicolon-separated file in the temp folder
 * and sends it through an AccessPointManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ralraRex.PriceList.PriceList.BusinessObjects;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.Pricing.Compilation;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.BlUtils;

namespace ralraRex.PriceList.PriceList.Server
{
    public class PRICE_LIST_BL
    {
        /// <summary>
        /// Runs the text commands and supplies the connection string for the methods that open
        /// their own SqlConnection.
        /// </summary>
        private readonly DataService_BL bl = new DataService_BL();
        /// <summary>
        /// Maps rows of the list procedure's first table into PRICE_LIST headers.
        /// </summary>
        private readonly ralraRex.MetaData.Server.SqlLoader<PRICE_LIST>
            loader = new ralraRex.MetaData.Server.SqlLoader<PRICE_LIST>();

        /// <summary>
        /// Reads up to four tables in order: header, items, item prices and supplier prices.
        /// Returns null when the header table is empty. With only a header table, Items is left as
        /// SqlLoader produced it, since Clear runs only when an items table exists.
        /// </summary>
        public PRICE_LIST Load(Guid id_global)
        {
            DataSet ds = bl.Execute(string.Format("EXEC USP_PRICE_LIST_LOAD {0}", BlUtils.GuidToString(id_global)));
            List<PRICE_LIST> list = loader.GetList(ds.Tables[0]);
            PRICE_LIST res = null;


            if (list.Count > 0)
            {
                res = list[0];
                if (ds.Tables.Count > 1)
                {// items
                    SqlLoader<PRICE_LIST_ITEM> l = new SqlLoader<PRICE_LIST_ITEM>();
                    List<PRICE_LIST_ITEM> items = l.GetList(ds.Tables[1]);
                    res.Items.Clear();
                    // Maps each item id to its price row; null means no price row has been found
                    // yet, and duplicate item ids share one entry.
                    Dictionary<Guid, PRICE_LIST_ITEM_PRICE> ids = new Dictionary<Guid, PRICE_LIST_ITEM_PRICE>();
                    foreach (PRICE_LIST_ITEM _i in items)
                    {
                        res.Items.Add(_i);
                        if (!ids.ContainsKey(_i.ID_PRICE_LIST_ITEM))
                        {
                            ids.Add(_i.ID_PRICE_LIST_ITEM, null);
                        }
                    }
                    if (ds.Tables.Count > 2)
                    {
                        SqlLoader<PRICE_LIST_ITEM_PRICE> loader = new SqlLoader<PRICE_LIST_ITEM_PRICE>();
                        List<PRICE_LIST_ITEM_PRICE> prices = loader.GetList(ds.Tables[2]);
                        // Price rows whose item id is not among the items are skipped; when two
                        // rows share an id, the later one wins.
                        foreach (PRICE_LIST_ITEM_PRICE price in prices)
                        {
                            if (ids.ContainsKey(price.ID_PRICE_LIST_ITEM))
                            {
                                ids[price.ID_PRICE_LIST_ITEM] = price;
                            }
                        }
                        foreach (PRICE_LIST_ITEM _i in res.Items)
                        {
                            // An item with no price row keeps its own price object; its net sale
                            // price is then left as loaded.
                            if (ids.ContainsKey(_i.ID_PRICE_LIST_ITEM) && ids[_i.ID_PRICE_LIST_ITEM] != null)
                            {
                                _i.CurrentPrice = ids[_i.ID_PRICE_LIST_ITEM];
                                // Net price derivation: for example, PRICE_SAL 118 with PVAT_SAL
                                // 18 gives PRICE_SAL0 100.
                                _i.PRICE_SAL0 = _i.PRICE_SAL - _i.CurrentPrice.PVAT_SAL;
                            }
                        }
                    }
                    // The fourth table's supplier prices are handed to the list; with three or
                    // fewer tables this step is skipped.
                    if (ds.Tables.Count > 3)
                    {
                        SqlLoader<PriceListItemSupplierPrice> loader = new SqlLoader<PriceListItemSupplierPrice>();
                        List<PriceListItemSupplierPrice> prices = loader.GetList(ds.Tables[3]);
                        res.RefreshSupplierPrices(prices);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// The #items temp table lives only in this connection's session, so it is created, filled
        /// and followed by the save call all on one open connection. Closing or swapping the
        /// connection in between would lose the rows.
        /// </summary>
        private void SaveXmlDocToDb(XmlDocument doc, List<PRICE_LIST_ITEM> items)
        {
            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
            {
                connection.Open();

                using (var temporaryTableCreation = new SqlCommandEx(
                    @"create table #items(
        ID_PRICE_LIST_ITEM UNIQUEIDENTIFIER,
        ID_PRICE_LIST UNIQUEIDENTIFIER,
        ID_LOT_GLOBAL UNIQUEIDENTIFIER,
        DATE_DELETED DATETIME,
        ADPRICE_SAL MONEY,
        VAT_SAL MONEY,
        PVAT_SAL MONEY,
        PRICE_SAL MONEY
)", connection))
                {
                    temporaryTableCreation.ExecuteNonQuery();
                }

                // SqlBulkCopy without column mappings maps by ordinal position, so the reader's
                // column order has to line up with the eight #items columns.
                using (ListDataReader<PRICE_LIST_ITEM> data = new ListDataReader<PRICE_LIST_ITEM>(items))
                {
                    using (SqlBulkCopy copy = new SqlBulkCopy(connection))
                    {
                        copy.DestinationTableName = "#items";
                        // Allows the bulk copy up to 600 seconds.
                        copy.BulkCopyTimeout = 600;
                        copy.WriteToServer(data);
                    }
                }

                SqlCommandEx command = new SqlCommandEx("USP_PRICE_LIST_SAVE", connection);
                command.CommandType = CommandType.StoredProcedure;
                // The header XML travels as one NText parameter; item rows reach the server only
                // through #items.
                command.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds an XML root, lets the list write itself under it, then saves the header XML and
        /// Items together.
        /// </summary>
        public void Save(PRICE_LIST obj)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");
            obj.ToXml(root);
            SaveXmlDocToDb(doc, obj.Items);
        }

        /// <summary>
        /// Like Restore, Confirm and Unload, this puts the id formatted by BlUtils.GuidToString
        /// into the EXEC text and ignores any result.
        /// </summary>
        public void Delete(Guid id_global)
        {
            bl.Execute(string.Format("EXEC USP_PRICE_LIST_DEL {0}", BlUtils.GuidToString(id_global)));
        }

        public void Restore(Guid id_global)
        {
            bl.Execute(string.Format("EXEC USP_PRICE_LIST_RESTORE {0}", BlUtils.GuidToString(id_global)));
        }

        public void CreateAll()
        {
            bl.Execute("EXEC USP_PRICE_LIST_AUTO_CREATE");
        }

        /// <summary>
        /// Uses the same item-to-price join as Load, on a result of up to three tables.
        /// supplierPrices starts as an empty list, so callers get an empty list rather than null
        /// when no third table comes back.
        /// </summary>
        public List<PRICE_LIST_ITEM> LoadItems(Guid id_price_list, Guid id_lot_global, long id_store, out List<PriceListItemSupplierPrice> supplierPrices)
        {
            supplierPrices = new List<PriceListItemSupplierPrice>();
            // id_store is written into the command text with ToString.
            DataSet ds = bl.Execute(string.Format("USP_PRICE_LIST_ITEM_LOAD {0}, {1}, {2}", BlUtils.GuidToString(id_price_list), BlUtils.GuidToString(id_lot_global), id_store.ToString()));
            SqlLoader<PRICE_LIST_ITEM> loader = new SqlLoader<PRICE_LIST_ITEM>();
            List<PRICE_LIST_ITEM> res = loader.GetList(ds.Tables[0]);
            Dictionary<Guid, PRICE_LIST_ITEM_PRICE> ids = new Dictionary<Guid, PRICE_LIST_ITEM_PRICE>();
            foreach (PRICE_LIST_ITEM _i in res)
            {
                if (!ids.ContainsKey(_i.ID_PRICE_LIST_ITEM))
                {
                    ids.Add(_i.ID_PRICE_LIST_ITEM, null);
                }
            }
            if (ds.Tables.Count > 1)
            {
                SqlLoader<PRICE_LIST_ITEM_PRICE> loader2 = new SqlLoader<PRICE_LIST_ITEM_PRICE>();
                List<PRICE_LIST_ITEM_PRICE> prices = loader2.GetList(ds.Tables[1]);
                foreach (PRICE_LIST_ITEM_PRICE price in prices)
                {
                    if (ids.ContainsKey(price.ID_PRICE_LIST_ITEM))
                    {
                        ids[price.ID_PRICE_LIST_ITEM] = price;
                    }
                }
                foreach (PRICE_LIST_ITEM _i in res)
                {
                    if (ids.ContainsKey(_i.ID_PRICE_LIST_ITEM) && ids[_i.ID_PRICE_LIST_ITEM] != null)
                    {
                        _i.CurrentPrice = ids[_i.ID_PRICE_LIST_ITEM];
                        _i.PRICE_SAL0 = _i.PRICE_SAL - _i.CurrentPrice.PVAT_SAL;
                    }
                }
            }
            if (ds.Tables.Count > 2)
            {
                SqlLoader<PriceListItemSupplierPrice> loader2 = new SqlLoader<PriceListItemSupplierPrice>();
                supplierPrices = loader2.GetList(ds.Tables[2]);
            }
            return res;
        }

        /// <summary>
        /// All four outputs start at null or 0 and keep those values unless exactly two tables
        /// return and both have a row. In that case, the contractor id is read from the store
        /// table's first raw row and the pricing model id from the type table's first raw row.
        /// </summary>
        public void PriceListTypeStore(Guid priceListTypeId, long storeId, 
            out DataRowItem priceListType, out DataRowItem store, out long id_contractor, out long id_pricing_pricing_model)
        {
            DataSet ds = bl.Execute(string.Format("EXEC USP_PRICE_LIST_TYPE_STORE {0}, {1}",
                BlUtils.GuidToString(priceListTypeId), storeId));
            priceListType = null;
            store = null;
            id_contractor = 0;
            id_pricing_pricing_model = 0;
            if (ds.Tables.Count != 2)
            {
                return;
            }
            ralraRex.MetaData.Server.SqlLoader<DataRowItem> loader = new ralraRex.MetaData.Server.SqlLoader<DataRowItem>();
            List<DataRowItem> pricelistTypes = loader.GetList(ds.Tables[0]);
            List<DataRowItem> stores = loader.GetList(ds.Tables[1]);
            if (pricelistTypes.Count == 0 || stores.Count == 0)
            {
                return;
            }
            priceListType = pricelistTypes[0];
            store = stores[0];
            id_contractor = Utils.GetLong(ds.Tables[1].Rows[0], "ID_CONTRACTOR");
            id_pricing_pricing_model = Utils.GetLong(ds.Tables[0].Rows[0], "ID_PRICING_PRICING_MODEL");
        }

        /// <summary>
        /// Returns null when the procedure returns no table. Otherwise it returns the first column
        /// of every row of every table, one per line. qtyDays goes into the command text as a
        /// number.
        /// </summary>
        public string PriceListItemPriceDeleteOld(int qtyDays)
        {
            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
            {
                StringBuilder sb = new StringBuilder();

                DataSet ds = bl.Execute(string.Format("EXEC UTL_PRICE_LIST_ITEM_PRICE_DELETE_OLD 'REPAIR',{0}", qtyDays));
                if (ds.Tables.Count == 0)
                {
                    return null;
                }
                foreach (DataTable dt in ds.Tables)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        sb.AppendLine(row[0].ToString());
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns null when no table comes back, otherwise the first table mapped to
        /// TABLE_PRICE_LIST rows.
        /// </summary>
        public List<Client.TABLE_PRICE_LIST> PriceListsForExport()
        {
            List<Client.TABLE_PRICE_LIST> listsExp = null;

            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
            {
                DataSet ds = bl.Execute("EXEC USP_PRICE_LISTS_4_EXPORT");
                if (ds.Tables.Count == 0)
                {
                    return null;
                }

                SqlLoader<Client.TABLE_PRICE_LIST> loader = new SqlLoader<Client.TABLE_PRICE_LIST>();
                listsExp = loader.GetList(ds.Tables[0]);
            }

            return listsExp;
        }

        /// <summary>
        /// Returns true when the first returned table has any row and false when it is empty.
        /// </summary>
        public bool ConfirmLockPriceList(Guid id_price_list)
        {
            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
            {
                DataSet ds = bl.Execute(string.Format("USP_PRICE_LIST_LOCK {0}", BlUtils.GuidToString(id_price_list)));

                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                return true;
            }
        }

        public void Confirm(Guid id_global)
        {
            bl.Execute(string.Format("EXEC USP_PRICE_LIST_CONFIRM {0}", BlUtils.GuidToString(id_global)));
        }

        public void Unload(Guid id_global)
        {
            bl.Execute(string.Format("EXEC USP_PRICE_LIST_UNLOAD {0}", BlUtils.GuidToString(id_global)));
        }

        /// <summary>
        /// id_global_dict works as input and output. A non-null dictionary sends its non-empty keys
        /// as ID_PRICE_LIST nodes, and each exported list's entry then gets the export result. A
        /// null argument sends DBNull instead, and a local dictionary is built from the returned
        /// lists, so the caller sees results only when it passed a dictionary.
        /// </summary>
        public void UnloadAll(Dictionary<Guid, bool> id_global_dict)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = Utils.AddNode(doc, "XML");

            if (id_global_dict != null)
                foreach (KeyValuePair<Guid, bool> _item in id_global_dict)
                {
                    if (_item.Key != Guid.Empty)
                        Utils.AddNode(root, "ID_PRICE_LIST", _item.Key);
                }

            List<PRICE_LIST_ITEM_UNLOAD> unloadItems = new List<PRICE_LIST_ITEM_UNLOAD>();
            List<PRICE_LIST_UNLOAD> unloadLists = new List<PRICE_LIST_UNLOAD>();

            using (SqlConnection connection = new SqlConnection(bl.ConnectionString))
            {
                SqlCommand command = new SqlCommand("USP_PRICE_LIST_ALL_UNLOAD", connection);
                // A CommandTimeout of 0 means no time limit for this call.
                command.CommandTimeout = 0;
                command.CommandType = CommandType.StoredProcedure;

                object val = DBNull.Value;
                if (id_global_dict != null) val = doc.InnerXml;

                command.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = val;
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();

                // The first result set holds the item rows for all lists and the second holds list
                // headers. Each header takes its items by ID_PRICE_LIST: for example, three item
                // rows for list A and two for B give A.ITEMS 3 entries and B.ITEMS 2.
                while (reader.Read())
                {
                    PRICE_LIST_ITEM_UNLOAD unloadItem = new PRICE_LIST_ITEM_UNLOAD();
                    unloadItem.FromDataReader(reader);
                    unloadItems.Add(unloadItem);
                }
                if (reader.NextResult())
                {
                    while (reader.Read())
                    {
                        PRICE_LIST_UNLOAD listU = new PRICE_LIST_UNLOAD();
                        listU.FromDataReader(reader);
                        listU.ITEMS = unloadItems.FindAll(_items => (_items.ID_PRICE_LIST == listU.ID_PRICE_LIST));
                        unloadLists.Add(listU);
                    }
                }
                if (id_global_dict == null)
                {
                    id_global_dict = new Dictionary<Guid, bool>();
                    foreach (PRICE_LIST_UNLOAD _list in unloadLists)
                    {
                        if (!id_global_dict.ContainsKey(_list.ID_PRICE_LIST))
                        {
                            id_global_dict.Add(_list.ID_PRICE_LIST, false);
                        }
                    }
                }
            }
            // Nothing is exported when there are no lists or no item rows at all. A list without
            // items is still exported, with an empty body, when other lists have items.
            if (unloadLists.Count == 0 || unloadItems.Count == 0) return;
            bool isExp = false;
            // Lists export one at a time; an exception from PriceListExport stops the rest, while
            // lists already done keep their result in the dictionary.
            unloadLists.ForEach(list =>
            {
                isExp = PriceListExport(list);

                foreach (KeyValuePair<Guid, bool> _item in id_global_dict)
                {
                    // The loop breaks right after the write, so enumeration does not continue over
                    // the changed dictionary.
                    if (_item.Key == list.ID_PRICE_LIST)
                    {
                        id_global_dict[_item.Key] = isExp;
                        break;
                    }
                }
            });
        }

        /// <summary>
        /// Returns true once Send returns; failures surface as exceptions rather than as false.
        /// </summary>
        public bool PriceListExport(PRICE_LIST_UNLOAD priceList)
        {
            bool isSuccess = false;

            AccessPointManager apManager = null;

            // Any failure to build the access point is rethrown as a plain Exception naming the
            // access point, or a placeholder when the name is empty. The original exception is not
            // kept as an inner exception.
            try
            {
                apManager = new AccessPointManager(priceList.ACCESS_POINT);
            }
            catch
            {
                throw new Exception(string.Format("Не удалось найти или загрузить точку доступа [{0}] для экспорта данных",
                    priceList.ACCESS_POINT == string.Empty ? "<Не задано>" : priceList.ACCESS_POINT));
            }

            string path = Utils.TempDir();
            DateTime dt = DateTime.Now;
            // Builds the file name from the unload name and the current time; for example, name PL
            // at 14:05 gives PL_<yyMMdd>_1405.sst.
            string name = string.Format("{0}_{1:yyMMdd}_{1:HHmm}.sst", priceList.NAME_UNLOAD, dt);

            Utils.ClearFolder(path);

            // An en-US number format with no group separator makes n2 write 1234.5 as 1234.50
            // rather than 1,234.50. n0 writes the quantity as a whole number, for example 2.6 as
            // 3.
            NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US", false).NumberFormat;
            nfi.NumberGroupSeparator = string.Empty;

            // The file is written in code page 1251 and overwrites any existing file of that name,
            // since append is false.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(
                System.IO.Path.Combine(path, name), false, Encoding.GetEncoding(1251)))
            {
                sw.WriteLine("[Header]");
                // The header line holds date, time, list id and item count, with the count taken
                // from COUNT_ITEMS rather than from ITEMS.Count.
                sw.WriteLine("{0:dd.MM.yyyy};{0:HH:mm:ss};{1};{2}",
                    Utils.GetDate(DateTime.Now), Utils.GetGuid(priceList.ID_PRICE_LIST), Utils.GetInt(priceList.COUNT_ITEMS));
                sw.WriteLine("[Body]");
                foreach (PRICE_LIST_ITEM_UNLOAD item in priceList.ITEMS)
                {
                    // Writes one line per item with ten semicolon-separated fields; IMPORTANT is
                    // written as 1 or 0.
                    sw.WriteLine("{0};{1};{2};{3};{4};{5};{6};{7:dd.MM.yyyy};{8};{9}",
                        Utils.GetGuid(item.ID_LOT_GLOBAL),
                        Utils.GetGuid(item.ID_PRICE_LIST_ITEM),
                        Utils.GetString(item.GOODS_NAME),
                        Utils.GetString(item.PRODUCER),
                        Utils.GetString(item.UNIT),
                        string.Format(nfi, "{0:n0}", Utils.GetDecimal(item.QTY)),
                        string.Format(nfi, "{0:n2}", Utils.GetDecimal(item.PRICE_SAL)),
                        Utils.GetDate(item.BEST_BEFORE),
                        string.Format(nfi, "{0:n2}", Utils.GetDecimal(item.REGISTER_PRICE)),
                        Utils.GetBool(item.IMPORTANT) ? 1 : 0);
                }
            }

            // Send receives the full local path and the bare file name.
            apManager.Send(System.IO.Path.Combine(path, name), name);
            isSuccess = true;

            return isSuccess;
        }

        /// <summary>
        /// Returns supplier offers for one goods id with the contractor name joined in; idGoods is
        /// passed as a BigInt parameter.
        /// </summary>
        public List<SupplierPrices> LoadSupplierPrices(long idGoods) 
        {
            return CustomDataService.ExecText(@"
select 
    contractor = c.name, 
    sp.price, 
    sp.srok, 
    sp.kol 
from [6947_SUPPLIER_PRICE] sp 
inner join contractor c on c.id_contractor = sp.id_contractor
where sp.id_goods = @id_goods",
                CustomDataService.CreateSqlParameter("@id_goods", SqlDbType.BigInt, idGoods)
                ).AsCustomDataServiceReader<GenericCollectionDataLoader<SupplierPrices>>().Collection;
        }
    }
}
