/*
 * Reads, saves and changes purchase requests and their item lines in SQL Server, and exports one
 * request to an XML file. Calls reach the database in three ways: command text run through the
 * shared DataService_BL, stored procedures called over a new SqlConnection with an XML document in
 * @XMLPARAM, or CustomDataService helpers. Result tables are turned into REQUEST, REQUEST_ITEM or
 * waiting objects by SqlLoader instances. The only state kept between calls is the service and the
 * two loaders made in the constructor. Export_eZakaz calls Load first and then builds and
 * serializes its own object tree from the loaded request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Client;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.Client;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.Request.Client;

namespace ralraRex.Request.Server
{
    public class REQUEST_BL
    {
        /// <summary>
        /// Supplies Execute for text commands and ConnectionString for the methods that open their
        /// own SqlConnection.
        /// </summary>
        private DataService_BL bl;
        /// <summary>
        /// Maps request header rows, which Load reads from the first result table, into REQUEST
        /// objects.
        /// </summary>
        private SqlLoader<REQUEST> loader;
        /// <summary>
        /// Shared by every method that returns REQUEST_ITEM rows, so they all map item columns the
        /// same way.
        /// </summary>
        private SqlLoader<REQUEST_ITEM> itemLoader;

        public REQUEST_BL()
        {
            bl = new DataService_BL();
            loader = new SqlLoader<REQUEST>();
            itemLoader = new SqlLoader<REQUEST_ITEM>();
        }

        /// <summary>
        /// Expects the procedure to return header rows in table 0 and item rows in table 1, and
        /// uses the first header row. Table 0 must hold at least one row, because list[0] is read
        /// without a count check.
        /// </summary>
        public REQUEST Load(Guid id_global, bool isSummary, bool isCopy)
        {
            DataSet ds = bl.Execute(String.Format("USP_REQUEST_LOAD {0}, {1}, {2}", BlUtils.GuidToString(id_global), BlUtils.Bool2String(isSummary), BlUtils.Bool2String(isCopy)));
            // With no result tables there is nothing to map, so callers get null instead of an
            // exception.
            if (ds.Tables.Count == 0)
                return null;
            List<REQUEST> list = loader.GetList(ds.Tables[0]);
            REQUEST res = list[0];
            // The items table is optional: if only the header table comes back, Items keeps
            // whatever the loader left in it.
            if (ds.Tables.Count > 1)
            {
                res.Items.AddRange(itemLoader.GetList(ds.Tables[1]));
            }
            return res;
        }

        /// <summary>
        /// Updates each line in place with supplier, stock and price data for the request's
        /// contractor and store. The procedure is the same one LoadItems uses. Result rows are then
        /// matched back to lines by ID_GOODS.
        /// </summary>
        public void RefreshItems(REQUEST request)
        {
            List<Guid> goodsList = new List<Guid>();
            foreach (REQUEST_ITEM item in request.Items)
            {
                // Clears these fields first so a line whose goods are missing from the result ends
                // with zero or empty values, not stale ones. IS_MARKET_CONTRACT_GOODS is not reset
                // here and changes only when a match is found.
                item.ID_SUPPLIER = Guid.Empty;
                item.ON_THE_WAY = 0;
                item.PRICE_SUP = 0;
                item.STORE_REMAIN_QTY = 0;
                item.SUPPLIER_NAME = string.Empty;
                // Two lines with the same goods add the same id twice, and both later take values
                // from the same first matching row.
                goodsList.Add(item.ID_GOODS);
            }
            XmlDocument doc = new XmlDocument();
            // Builds an XML root with one GOODS node per id, passed to the procedure as ntext.
            XmlNode xmlnode = Utils.AddNode(doc, "XML");
            foreach (Guid id_goods in goodsList)
            {
                Utils.AddNode(xmlnode, "GOODS", id_goods);
            }
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_ITEM_LOAD", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                cmd.Parameters.Add(new SqlParameter("@ID_CONTRACTOR", request.ID_CONTRACTOR));
                cmd.Parameters.Add(new SqlParameter("@ID_STORE", request.ID_STORE));
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                // Fill opens the closed connection itself and closes it again, so no Open call is
                // needed here.
                adapter.Fill(ds);
            }
            List<REQUEST_ITEM> items = itemLoader.GetList(ds.Tables[0]);
            foreach (REQUEST_ITEM item1 in request.Items)
            {
                // Nested scan, lines times rows. The break means only the first row with a given
                // ID_GOODS is used: if two rows share a goods id, the second is ignored.
                foreach (REQUEST_ITEM item2 in items)
                    if (item2.ID_GOODS == item1.ID_GOODS)
                    {
                        item1.ON_THE_WAY = item2.ON_THE_WAY;
                        item1.STORE_REMAIN_QTY = item2.STORE_REMAIN_QTY;
                        item1.ID_SUPPLIER = item2.ID_SUPPLIER;
                        item1.PRICE_SUP = item2.PRICE_SUP;
                        item1.SUPPLIER_NAME = item2.SUPPLIER_NAME;
                        item1.IS_MARKET_CONTRACT_GOODS = item2.IS_MARKET_CONTRACT_GOODS;
                        break;
                    }
            }
        }

        /// <summary>
        /// Sends the same goods list and procedure as RefreshItems, but with the contractor and
        /// store given by the caller, and returns the mapped rows instead of merging them into
        /// existing lines.
        /// </summary>
        public List<REQUEST_ITEM> LoadItems(List<Guid> goodsList, long id_contractor, long id_store)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlnode = Utils.AddNode(doc, "XML");
            foreach (Guid id_goods in goodsList)
            {
                Utils.AddNode(xmlnode, "GOODS", id_goods);
            }
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_ITEM_LOAD", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                cmd.Parameters.Add(new SqlParameter("@ID_CONTRACTOR", id_contractor));
                cmd.Parameters.Add(new SqlParameter("@ID_STORE", id_store));
                SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand);
                adapter.Fill(ds);
            }
            return itemLoader.GetList(ds.Tables[0]);
        }

        public void Save(REQUEST request)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlnode = Utils.AddNode(doc, "XML");
            XmlNode nodeReq = Utils.AddNode(xmlnode, "REQUEST");
            // The header fields are written onto the REQUEST node before the item nodes are added
            // under it.
            request.ToXml(nodeReq);
            foreach (REQUEST_ITEM item in request.Items)
            {
                // Item nodes are nested inside REQUEST, not under the XML root, so the XML is
                // shaped XML > REQUEST > REQUEST_ITEM.
                XmlNode nodeItem = Utils.AddNode(nodeReq, "REQUEST_ITEM");
                item.ToXml(nodeItem);
            }
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_SAVE", conn);
                cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;

                cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = request.ID_REQUEST;

                cmd.CommandType = CommandType.StoredProcedure;
                // ExecuteNonQuery needs an open connection, unlike the Fill calls elsewhere, which
                // open it themselves.
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Delete, Restore, Proc and UnProc each run one procedure, with the row's Guid placed in
        /// single quotes in the command text.
        /// </summary>
        public void Delete(DataRowItem item)
        {
            bl.Execute(String.Format("EXEC USP_REQUEST_DEL '{0}'", item.Guid));
        }
        public void Restore(DataRowItem item)
        {
            bl.Execute(String.Format("EXEC USP_REQUEST_RESTORE '{0}'", item.Guid));
        }
        public void Proc(DataRowItem item)
        {
            bl.Execute(String.Format("EXEC USP_REQUEST_PROC '{0}'", item.Guid));
        }
        public void UnProc(DataRowItem item)
        {
            bl.Execute(String.Format("EXEC USP_REQUEST_UNPROC '{0}'", item.Guid));
        }

        /// <summary>
        /// Loads the request with both flags false, maps it into the exchange object tree and
        /// writes that tree to filename using code page 1251. Money values use "." as the decimal
        /// separator and two decimals whatever the current culture, so 12.5 becomes "12.50".
        /// </summary>
        public void Export_eZakaz(Guid id_global, string priceName, string filename)
        {
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            string cost_format = "0.00";

            // The id must load a request, because its fields are read straight away with no null
            // check.
            REQUEST request = this.Load(id_global, false, false);

            КоммерческаяИнформация info = new КоммерческаяИнформация();
            info.ВерсияСхемы = "2.021";
            info.ДатаФормирования = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            Документ doc = new Документ();
            info.Items = new Object[] { doc };

            doc.Ид = request.ID_REQUEST.ToString();
            doc.Номер = request.DOC_NUM;
            doc.Дата = request.DOC_DATE.ToString("yyyy-MM-dd"); ;
            doc.ХозОперация = ХозОперацияТип.Заказтовара;
            doc.Роль = РольТип.Продавец;
            doc.Валюта = "RUR";
            doc.Курс = "1";
            doc.Комментарий = "";

            // Exactly one counterparty is written: the request's contractor, in the buyer role.
            doc.Контрагенты = new ДокументКонтрагент[1];
            ДокументКонтрагент contractor = new ДокументКонтрагент();
            contractor.Ид = request.ID_CONTRACTOR.ToString();
            contractor.Наименование = request.CONTRACTOR_NAME;
            contractor.Роль = ДокументКонтрагентРоль.Покупатель;
            doc.Контрагенты[0] = contractor;

            // The array is sized to the item count and filled in order through idx.
            doc.Товары = new ДокументТовар[request.Items.Count];
            int idx = 0;
            decimal totalCost = 0;
            foreach (REQUEST_ITEM ri in request.Items)
            {
                ДокументТовар tov = new ДокументТовар();
                tov.Item = ""; //инициализация ветки с 'данными о товаре в буфере обмена'
                tov.ItemElementName = ItemChoiceType2.Сфера; //ветка 'данными о товаре в буфере обмена'

                tov.Наименование = ri.GOODS_NAME;
                tov.БазоваяЕдиница = new ТоварБазоваяЕдиница();
                tov.ИдКаталога = ri.ID_GOODS.ToString();
                // Quantity is rounded to a whole number. Math.Round rounds halves to even by
                // default, so 2.5 gives 2 and 3.5 gives 4.
                tov.Количество = Convert.ToInt32(Math.Round(ri.QTY));
                // XmlSerializer writes a value-type element only when its matching ...Specified
                // flag is true, so each of these flags must be set or the value is left out of the
                // file.
                tov.КоличествоSpecified = true;
                tov.ЦенаЗаЕдиницу = ri.PRICE_SUP.ToString(cost_format, nfi);
                tov.ЦенаЗаЕдиницуSpecified = true;

                // Each line gets the same five property keys. Only PROD carries item data; the
                // others are fixed.
                Dictionary<string, string> props = new Dictionary<string, string>();
                props.Add("COMMITENT_PRICE", (0).ToString(cost_format, nfi));
                props.Add("COMPRICE", (0).ToString(cost_format, nfi));
                props.Add("PROD", ri.PRODUCER_NAME);
                props.Add("CD_EGK", "-0");
                props.Add("RETAIL_PRICE", (0).ToString(cost_format, nfi));

                // Both property arrays are sized from the dictionary count, and i or idx fills
                // them in enumeration order.
                tov.ЗначенияСвойств = new ЗначенияСвойства[props.Count];
                int i = 0;
                foreach (string key in props.Keys)
                {
                    ЗначенияСвойства prop = new ЗначенияСвойства();
                    prop.Ид = key;
                    prop.Значение = new string[] { props[key] };
                    tov.ЗначенияСвойств[i++] = prop;
                }

                // The line sum uses the rounded quantity, not QTY. For QTY 2.6 and PRICE_SUP 10.50
                // the quantity is 3 and the sum is 31.50. Because totalCost adds these same
                // figures, the document total always equals the sum of its lines.
                decimal sum = tov.Количество * ri.PRICE_SUP;
                totalCost += sum;
                tov.Сумма = sum.ToString(cost_format, nfi);
                tov.СуммаSpecified = true;
                doc.Товары[idx++] = tov;
            }
            doc.Сумма = totalCost.ToString(cost_format, nfi);
            doc.СуммаSpecified = true;
            // The time and the payment date are both taken from DOC_DATE, so the payment date is
            // the same day as the document.
            doc.Время = request.DOC_DATE.ToString("HH:mm:ss");
            doc.ВремяSpecified = true;
            doc.СрокПлатежа = request.DOC_DATE.ToString("yyyy-MM-dd");
            doc.СрокПлатежаSpecified = true;

            // Only PRICE_NAME gets a value, from the caller. Every other requisite is written with
            // an empty value.
            Dictionary<string, string> reqs = new Dictionary<string, string>();
            reqs.Add("S_START", "");//Дата формирования заказа
            reqs.Add("S_FINISH", "");//Дата завершения формирования заказа
            reqs.Add("ZAKWASSEND", "");
            reqs.Add("PM_IDX", "");
            reqs.Add("MAX2PAY", "");
            reqs.Add("DELIVERY", "");
            reqs.Add("SUMRUBPRIC", "");
            reqs.Add("PRICE_IDX", "");
            reqs.Add("PRICE_NAME", priceName);
            reqs.Add("ZAKTYPE", "");
            reqs.Add("PAYER", "");
            reqs.Add("RECIPIENT", "");
            reqs.Add("BUYER", "");
            reqs.Add("NAL_BNAL", "");
            reqs.Add("NUM_POS", "");
            reqs.Add("ZAK_STATUS", "");
            reqs.Add("ZAK_STATUS_STR", "");
            reqs.Add("ZAK_UINT", "");
            reqs.Add("ZAK_UDEC", "");
            reqs.Add("ZAK_UDAT", "");
            reqs.Add("ZAK_USTR", "");
            reqs.Add("IMPORT_FILE_NAME", "");
            reqs.Add("ZAKTYPE_STR", "");

            doc.ЗначенияРеквизитов = new ЗначениеРеквизита[reqs.Count];
            idx = 0;
            foreach (string key in reqs.Keys)
            {
                ЗначениеРеквизита req = new ЗначениеРеквизита();
                req.Наименование = key;
                req.Значение = new string[] { reqs[key] };
                doc.ЗначенияРеквизитов[idx++] = req;
            }

            // Declares the xsi prefix on the root element so it is written as a named prefix.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            XmlSerializer serializer = new XmlSerializer(typeof(КоммерческаяИнформация));
            // The writer creates or overwrites filename, and disposing it flushes and closes the
            // file.
            using (XmlTextWriter writer = new XmlTextWriter(filename, Encoding.GetEncoding(1251)))
            {
                serializer.Serialize(writer, info, ns);
            }
        }

        /// <summary>
        /// The calculation id is quoted and the two numeric ids are written as plain numbers in the
        /// command text.
        /// </summary>
        public List<REQUEST_ITEM> LoadItemsFromCalculation(Guid id_request_calculation, long id_contractor, long id_store)
        {
            DataSet ds = bl.Execute(String.Format("EXEC USP_REQUEST_ITEM_LOAD_BY_CALCULATION '{0}', {1}, {2}", id_request_calculation, id_contractor, id_store));
            return itemLoader.GetList(ds.Tables[0]);
        }


        public List<REQUEST_ITEM> LoadItemsFromCalculationFile(Guid id_request, XmlDocument doc)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            using (SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_ITEM_LOAD_BY_CALCULATION_FILE", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                conn.Open();
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand))
                {
                    adapter.Fill(ds);
                }
            }
            return itemLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// The command text is built from idLot, id and l, and table 0 of the result is mapped to
        /// items.
        /// </summary>
        public List<REQUEST_ITEM> LoadItemsFromRest(Guid idLot, DataRow restRow, long id, long l)
        {
            DataSet ds = bl.Execute(String.Format("EXEC USP_REQUEST_ITEM_LOAD_BY_REST '{0}', {1}, {2}", idLot, id, l));
            return itemLoader.GetList(ds.Tables[0]);
        }

        public void MakeMovementsByRequest(Guid requestId, out int movementsCreatedCount, out int noLotCount)
        {
            noLotCount = 0;
            movementsCreatedCount = 0;
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {
                try
                {
                    conn.Open();
                    SqlDataAdapter adapter = new SqlDataAdapter();
                    adapter.SelectCommand = new SqlCommand("USP_MOVEMENT_CREATE_BY_REQUEST");
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@requestId", System.Data.SqlDbType.UniqueIdentifier));
                    // Output parameter, given the value of noLotCount (zero) before the call. The
                    // procedure overwrites it.
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@noLotsCount", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Output, true, ((System.Byte)(0)), ((System.Byte)(0)), null, System.Data.DataRowVersion.Current, noLotCount));
                    // ReturnValue direction receives the procedure's RETURN value; the parameter
                    // name is used only to read it back afterwards.
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@movementsCount", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.ReturnValue, true, ((System.Byte)(0)), ((System.Byte)(0)), null, System.Data.DataRowVersion.Current, movementsCreatedCount));
                    adapter.SelectCommand.Parameters["@requestId"].Value = requestId;
                    adapter.SelectCommand.Connection = conn;

                    // The rows-affected count is kept only as a fallback when the return value is
                    // NULL.
                    movementsCreatedCount = adapter.SelectCommand.ExecuteNonQuery();

                    object otmp = adapter.SelectCommand.Parameters["@movementsCount"].Value;
                    // DBNull means no value was set, so the earlier count stays.
                    if (otmp != System.DBNull.Value)
                        movementsCreatedCount = (int)otmp;

                    otmp = adapter.SelectCommand.Parameters["@noLotsCount"].Value;
                    if (otmp != System.DBNull.Value)
                        noLotCount = (int)otmp;
                }
                finally
                {
                    conn.Close();
                }

            }

        }

        /// <summary>
        /// Returns null for a null item. Otherwise it returns rest rows for the item's goods,
        /// selected by a filter string that the procedure receives. With addFilter "QTY &gt; 0" the
        /// filter is "(ID_GOODS_GLOBAL = '&lt;guid&gt;') AND QTY &gt; 0". Only null skips the extra
        /// clause, so an empty string still appends " AND ".
        /// </summary>
        public DataTable getRestsForRequestItem(REQUEST_ITEM item, string addFilter)
        {
            if (item == null)
                return null;

            DataTable tbl = new DataTable();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            {

                string filter = "(ID_GOODS_GLOBAL = '" + item.ID_GOODS.ToString() + "')" + (addFilter == null ? "" : " AND " + addFilter);
                using (SqlCommand cmd = new SqlCommand("PL_REST_ITEM", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // A size of -1 maps the parameter to nvarchar(max), so a long filter is not
                    // cut off.
                    cmd.Parameters.Add(new SqlParameter("@FILTER", SqlDbType.NVarChar, -1)).Value = filter;
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(tbl);
                }
            }

            return tbl;

        }

        /// <summary>
        /// Runs the waiting procedure with no arguments. It returns null when there are no tables,
        /// when the header table does not hold exactly one row, or when no items table follows.
        /// </summary>
        public REQUEST_WAITING LoadWaiting(DataRowItem item)
        {
            DataSet ds = bl.Execute("USP_REQUEST_WAITING_LOAD");
            if (ds.Tables.Count == 0)
                return null;
            // These local loaders hide the fields of the same names and map the waiting types
            // instead.
            SqlLoader<REQUEST_WAITING> loader = new SqlLoader<REQUEST_WAITING>();
            List<REQUEST_WAITING> list = loader.GetList(ds.Tables[0]);
            if (list.Count != 1 || ds.Tables.Count == 1)
                return null;
            SqlLoader<REQUEST_ITEM_WAITING> itemLoader = new SqlLoader<REQUEST_ITEM_WAITING>();
            list[0].Items.AddRange(itemLoader.GetList(ds.Tables[1]));            
            return list[0];
        }

        /// <summary>
        /// Loads waiting items in a date range. A bound passes to the procedure only if it lies
        /// strictly inside the SqlDateTime range; otherwise it goes as NULL. For example
        /// default(DateTime) becomes NULL, and so does a value exactly at either limit, because the
        /// comparisons are strict.
        /// </summary>
        public List<REQUEST_ITEM_WAITING> LoadWaitingItems(DateTime date_from, DateTime date_to)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            using (SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_WAITING_ITEMS_LOAD", conn))
            {
                object dateFrom = DBNull.Value;
                if (date_from > SqlDateTime.MinValue.Value && date_from < SqlDateTime.MaxValue.Value)
                    dateFrom = date_from;
                object dateTo = DBNull.Value;
                if (date_to > SqlDateTime.MinValue.Value && date_to < SqlDateTime.MaxValue.Value)
                    dateTo = date_to;
                cmd.Parameters.Add(new SqlParameter("@DATE_FROM", SqlDbType.DateTime)).Value = dateFrom;
                cmd.Parameters.Add(new SqlParameter("@DATE_TO", SqlDbType.DateTime)).Value = dateTo;
                cmd.CommandType = CommandType.StoredProcedure;
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd.SqlCommand))
                {
                    adapter.Fill(ds);
                }
            }
            SqlLoader<REQUEST_ITEM_WAITING> itemLoader = new SqlLoader<REQUEST_ITEM_WAITING>();
            return itemLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Sends only the Selected lines' ID_REQUEST_ITEM values to the procedure. If none are
        /// selected, the XML root is still sent, with no children.
        /// </summary>
        public void RemoveWaiting(REQUEST_WAITING obj)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode xmlnode = Utils.AddNode(doc, "XML");
            foreach (REQUEST_ITEM_WAITING item in obj.Items)
            {
                if (item.Selected)
                    Utils.AddNode(xmlnode, "ID_REQUEST_ITEM", item.ID_REQUEST_ITEM);
            }
            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            using (SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_WAITING_REMOVE", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = doc.InnerXml;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public DataTable ExportGarterex(Guid idRequest, long idContractor)
        {
            // Returns table 0 as it is, without mapping to objects.
            DataSet ds = bl.Execute(String.Format("USP_REQUEST_EXPORT_GARTEREX '{0}', {1}", idRequest.ToString(), idContractor));
            return ds.Tables[0];
        }

        /// <summary>
        /// Reads each row as a Guid in column 0 and a decimal in column 1. The column types must
        /// match exactly, or GetGuid and GetDecimal throw InvalidCastException.
        /// </summary>
        public List<Client.ConcuredLots> ConcurLots(Guid idRequest, long idStore)
        {
            List<Client.ConcuredLots> stocks = new List<Client.ConcuredLots>();

            using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
            using (SqlCommandEx cmd = new SqlCommandEx("USP_REQUEST_CONCUR_LOTS", conn))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_REQUEST", SqlDbType.UniqueIdentifier)).Value = idRequest;
                cmd.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value = idStore;
                
                    // Opened here because ExecuteReader, unlike Fill, needs an open connection.
                    conn.Open();
                    using (SqlDataReader reader = cmd.SqlCommand.ExecuteReader())
                    {

                        
                        while (reader.Read())
                        {
                            stocks.Add(new ConcuredLots(
                               reader.GetGuid(0)
                              , reader.GetDecimal(1)
                ));

                        }
                    }
                
            }
            return stocks;
        }

        /// <summary>
        /// Takes the ID column from each row, cast to Int32, serializes the list under the name
        /// "ID" and passes it with the store id to the procedure. The result is mapped with the
        /// shared item loader.
        /// </summary>
        public List<REQUEST_ITEM> LoadItemsByUnsatisfiedDemand(List<DataRow> rows, long idStore)
        {
            List<Int32> items = new List<Int32>();
            foreach (DataRow row in rows)
            {
                items.Add((Int32) Utils.GetInt(row, "ID"));
            }

            string itemXml = MetaData.Server.ObjectXmlSerializer.ToXml(items, "ID").InnerXml;

            DataSet ds = CustomDataService.ExecStoredProc("USP_REQUEST_ITEM_LOAD_BY_UNSATISFIED_DEMAND"
                , CustomDataService.CreateSqlParameter("@XMLPARAM", SqlDbType.NText, itemXml)
                , CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)
                ).AsDataSet();

            return itemLoader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Sets DATE_EXPORT on the one REQUEST row with the given id, using parameters instead of
        /// values placed in the SQL text.
        /// </summary>
        public void SetExportDate(Guid guid, DateTime dateTime)
        {
            CustomDataService.ExecText("update REQUEST set DATE_EXPORT = @DATE_EXPORT where ID_REQUEST = @ID_REQUEST "
                , CustomDataService.CreateNullableSqlParameter("@ID_REQUEST", SqlDbType.UniqueIdentifier, guid)
                , CustomDataService.CreateNullableSqlParameter("@DATE_EXPORT", SqlDbType.DateTime, dateTime)
                ).AsNonQuery();
        }
    }

}
