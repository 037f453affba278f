/*
 * Server-side order operations, each run as a stored procedure on its own connection from the
 * data-service connection string. Saving sends the order header as parameters and its items and
 * lots as one XML text. Loading reads three result sets in order: items, header and lots. The lot
 * results accumulate bound quantities and sums onto the matching items. RefusalUnload first loads
 * an import configuration and opens its access point. It then reads refused orders and sends them
 * either as XML files or, for the FarmMarket format, as INI files each followed by a flag file.
 * Bill, inter-firm moving, invoice, delete and close calls pass ids or XML straight to their
 * procedures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Server;
using ralraRex.PriceList.PriceList.BusinessObjects;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.PriceList.PriceList.Client;
using System.IO;

namespace ralraRex.PriceList.PriceList.Server
{
    public class ORDERS_BL
    {
        readonly DataService_BL _bl = new DataService_BL();
        readonly SqlLoader<CONFIGURATION_IMPORT> _confImpLoader = new SqlLoader<CONFIGURATION_IMPORT>();


        /// <summary>
        /// Optional header values are sent only when set: a non-empty contract id, a non-empty
        /// comment, and payment or shipping dates later than DateTime.MinValue. Omitted values
        /// leave the procedure's defaults in effect.
        /// </summary>
        public void OrderSave(ORDERS orders)
        {
            using (var cn = new SqlConnection(_bl.ConnectionString))
            {
                var cmd = new SqlCommandEx("USP_ORDERS_SAVE_BY_ID", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@ID_ORDER_GLOBAL", SqlDbType.UniqueIdentifier)).Value = orders.ID_ORDER_GLOBAL;
                
                // данные договора
                if (orders.ID_CONTRACTS_GLOBAL != Guid.Empty)
                    cmd.Parameters.Add(new SqlParameter("@ID_CONTRACTS_GLOBAL", SqlDbType.UniqueIdentifier)).Value = orders.ID_CONTRACTS_GLOBAL;
                
                // примечание
                if (!String.IsNullOrEmpty(orders.COMMENT))
                    cmd.Parameters.Add(new SqlParameter("@COMMENT", SqlDbType.VarChar)).Value = orders.COMMENT;

                if (orders.DATE_PAYMENT > DateTime.MinValue)
                    cmd.Parameters.Add(new SqlParameter("@DATE_PAYMENT", SqlDbType.DateTime)).Value = orders.DATE_PAYMENT;
                
                if (orders.DATE_SHIPPING > DateTime.MinValue)
                    cmd.Parameters.Add(new SqlParameter("@DATE_SHIPPING", SqlDbType.DateTime)).Value = orders.DATE_SHIPPING;

                // ITEM and LOTS nodes are all added directly under the XML root as siblings, so
                // each item's lots follow its ITEM node rather than nesting inside it.
                var doc = new XmlDocument();
                var root = Utils.AddNode(doc, "XML", null);

                foreach (var item in orders.Items)
                {
                    // запись для каждого товара
                    var nodeItem = Utils.AddNode(root, "ITEM", null);
                    item.ToXmlFromForm(nodeItem);
                    item.LOTS_LIST.ForEach(lot =>
                    {
                        var nodeLot = Utils.AddNode(root, "LOTS", null);
                        lot.ToXmlFromForm(nodeLot);
                    });
                }
                cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                cn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The modifier is the user of the current security context, and the XML is passed through
        /// as given.
        /// </summary>
        public void CreateBill(XmlDocument doc)
        {
            using (var sqlCn = new SqlConnection(_bl.ConnectionString))
            {
                using (var comm = new SqlCommandEx("USP_BILL_SAVE_FROM_ORDER", sqlCn))
                {
                    comm.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = SecurityContextEx.Context.User.Id_user_global;
                    comm.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                    comm.CommandType = System.Data.CommandType.StoredProcedure;
                    sqlCn.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }

        public void CreateInterfirmMoving(XmlDocument doc)
        {
            using (var sqlCn = new SqlConnection(_bl.ConnectionString))
            {
                using (var comm = new SqlCommandEx("USP_INTERFIRM_MOVING_SAVE_FROM_ORDER", sqlCn))
                {
                    comm.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = SecurityContextEx.Context.User.Id_user_global;
                    comm.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                    comm.CommandType = System.Data.CommandType.StoredProcedure;
                    sqlCn.Open();
                    comm.ExecuteNonQuery();
                }
            }
        }

        public ORDERS Load(Guid idOrderGlobal, string stat)
        {
            var order = new ORDERS();

            using (var sqlCn = new SqlConnection(_bl.ConnectionString))
            {
                var comm = new SqlCommand("USP_ORDER_LOAD_BY_ID", sqlCn);
                // A timeout of 0 lets the load run without a time limit.
                comm.CommandTimeout = 0;
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                comm.Parameters.Add(new SqlParameter("@ID_ORDER", SqlDbType.UniqueIdentifier)).Value = idOrderGlobal;
                if (!String.IsNullOrEmpty(stat))
                    comm.Parameters.Add(new SqlParameter("@STAT", SqlDbType.VarChar)).Value = stat;

                sqlCn.Open();
                var reader = comm.ExecuteReader();

                // заполняем строки
                var items = new List<ORDER_ITEM>();
                while (reader.Read())
                {
                    var item = new ORDER_ITEM();
                    item.FromDataReader(reader);
                    items.Add(item);
                }

                // Header
                if (reader.NextResult())
                    while (reader.Read())
                    {
                        order.FromDataReader(reader);
                        // Every item read from the first result set is attached to the order for
                        // each header row.
                        items.ForEach(item =>
                        {
                            order.Items.Add(item);
                        });
                    }

                // загрузка партий (только не на печать)
                if (String.IsNullOrEmpty(stat) && reader.NextResult())
                    while (reader.Read())
                    {
                        var row = new ORDERS_ITEM_LOTS();
                        row.FromDataReader(reader);
                        
                        // If no order item has the lot's item id, the sums go to this fresh item,
                        // which is not part of the order.
                        var item = new ORDER_ITEM();
                        foreach (var it in order.Items)
                        {
                            if (it.ID_ORDER_ITEM_GLOBAL == row.ID_ORDER_ITEM_GLOBAL)
                            {
                                item = it;
                            }
                        }
                            
                        // The lot quantity is rescaled by both numerator/denominator pairs. For
                        // example, quantity 2 with lot ratio 1/1 and item ratio 1/10 gives
                        // 2*1*10/1/1 = 20.
                        item.QUANTITY_BIND += (row.QUANTITY * row.NUMERATOR * item.DENOMINATOR) / row.DENOMINATOR / item.NUMERATOR;
                        // Adds this lot's share of the quantity, converted to the item's unit.
                        item.RETAIL_SUM_PASS += (row.QUANTITY * row.NUMERATOR * item.DENOMINATOR) / row.DENOMINATOR / item.NUMERATOR * (order.PRICE_SALE == "SUPPLIER" ? row.SUPPLIER_PRICE : row.RETAIL_PRICE) * row.DENOMINATOR * item.NUMERATOR / row.NUMERATOR / item.DENOMINATOR;
                        // заполняем список партий для строки-товара
                        item.LOTS_LIST.Add(row);
                    }
                sqlCn.Close();
            }
            return order;
        }
        /// <summary>
        /// Загрузка таблицы разнесения партий по строкам документов
        /// ID_ORDERS_ITEM_GLOBAL - if null then all rows
        /// </summary>
        public List<ORDERS_ITEM_LOTS> OrdersItemLotsLoad(Guid idOrdersGlobal, Guid idOrdersItemGlobal)
        {
            var list = new List<ORDERS_ITEM_LOTS>();
            using (var sqlCn = new SqlConnection(_bl.ConnectionString))
            {
                // The save procedure runs before the load on the same connection. Only this first
                // command has its timeout lifted; the second keeps the ADO.NET default of 30
                // seconds.
                var comm = new SqlCommand("USP_ORDERS_ITEM_LOTS_SAVE", sqlCn);
                comm.CommandTimeout = 0;
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                comm.Parameters.Add(new SqlParameter("@ID_ORDER_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idOrdersGlobal;
                object idOrdersItemGlobalVal = DBNull.Value;
                if (idOrdersItemGlobal != Guid.Empty) idOrdersItemGlobalVal = idOrdersItemGlobal;
                comm.Parameters.Add(new SqlParameter("@ID_ORDER_ITEM_GLOBAL_P", SqlDbType.UniqueIdentifier)).Value = idOrdersItemGlobalVal;

                sqlCn.Open();
                comm.ExecuteNonQuery();
                sqlCn.Close();

                comm = new SqlCommand("USP_ORDERS_ITEM_LOTS_LOAD", sqlCn);
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                comm.Parameters.Add(new SqlParameter("@ID_ORDERS_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idOrdersGlobal;
                object idOrdersItemGlobalVal2 = DBNull.Value;
                if (idOrdersItemGlobal != Guid.Empty) idOrdersItemGlobalVal2 = idOrdersItemGlobal;
                comm.Parameters.Add(new SqlParameter("@ID_ORDERS_ITEM_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idOrdersItemGlobalVal2;

                sqlCn.Open();
                var reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    var row = new ORDERS_ITEM_LOTS();
                    row.FromDataReader(reader);
                    list.Add(row);
                }
                sqlCn.Close();
            }
            return list;
        }

        public void RefusalUnload(Guid idOrdersUnload, long idConfigurationImport)
        {
            // The configuration row supplies the access point for refusal export and the return
            // format, which chooses both the procedure and the output shape.
            CONFIGURATION_IMPORT confImp;
            using (var cn = new SqlConnection(_bl.ConnectionString))
            {
                cn.Open();
                using (var cmd = new SqlCommandEx("USP_CONFIGURATION_IMPORT_LOAD", cn))
                {
                    cmd.AddParameterIn("@ID_CONFIGURATION_IMPORT", SqlDbType.BigInt, idConfigurationImport);
                    cmd.AddParameterIn("@IMPORT_KEY", SqlDbType.VarChar, string.Empty);
                    cmd.AddParameterIn("@FOR_EDIT", SqlDbType.Bit, false);

                    var adapter = new SqlDataAdapter(cmd.SqlCommand);
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    var ds = new DataSet();
                    adapter.Fill(ds);
                    confImp = _confImpLoader.GetList(ds.Tables[0])[0];
                }
            }
            if (confImp == null)
                return;

            AccessPointManager am;
            try
            {
                am = new AccessPointManager(confImp.AP_UNLOAD_REFUS);
            }
            catch
            {
                // A failure to create the access point becomes an exception naming the configured
                // point, or "<Не задано>" when the name is empty.
                throw new Exception(string.Format("Не удалось найти или загрузить точку доступа [{0}] для экспорта данных",
                                                  (confImp.AP_UNLOAD_REFUS == string.Empty
                                                      ? "<Не задано>"
                                                      : confImp.AP_UNLOAD_REFUS)));
            }
            var orders = new List<ORDERS>();
            var items = new List<ORDER_ITEM>();
            using (var sqlCn = new SqlConnection(_bl.ConnectionString))
            {
                string sProc = confImp.RETURN_IMPORT_FORMAT == ImportFormat.FarmMarket
                                   ? "USP_ORDER_LOAD_REFUSAL_FARMMARKET"
                                   : "USP_ORDER_LOAD_REFUSAL";

                var comm = new SqlCommand(sProc, sqlCn);
                comm.CommandTimeout = 0;
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                comm.Parameters.Add(new SqlParameter("@ID_ORDERS_UNLOAD", SqlDbType.UniqueIdentifier)).Value = idOrdersUnload;

                sqlCn.Open();
                var reader = comm.ExecuteReader();

                // The first result set holds refused items. The second holds order headers, and
                // each header collects the items whose ID_ORDER_GLOBAL matches its own.
                while (reader.Read())
                {
                    var row = new ORDER_ITEM();
                    row.FromDataReaderRefusal(reader);
                    items.Add(row);
                }

                if (reader.NextResult())
                    while (reader.Read())
                    {
                        var row = new ORDERS();
                        row.FromDataReaderRefusal(reader);
                        foreach (var item in items)
                        {
                            if (item.ID_ORDER_GLOBAL == row.ID_ORDER_GLOBAL)
                            {
                                row.Items.Add(item);
                            }
                        }
                        orders.Add(row);
                    }
            }
            if (confImp.RETURN_IMPORT_FORMAT == ImportFormat.FarmMarket)
                RefusalUnloadFarmMarket(orders, confImp, am);
            else
            {
                // The temporary folder is cleared once before the loop, so every order's file
                // stays in it while the files are sent one by one.
                var dir = Utils.TempDir();
                Utils.ClearFolder(dir);
                foreach (var order in orders)
                {
                    // Slashes in the document number become underscores, so "7/1" turns into
                    // "7_1". The document date fills two positions, as ddMMyyyy and HHmm.
                    var name = string.Format("REFUS_{0}_{1}_{2:ddMMyyyy}_{2:HHmm}.xml", order.ID_CODE_C, order.DOC_NUM.Replace('/', '_'), order.DOC_DATE);
                    var doc = new XmlDocument();
                    var root = Utils.AddNode(doc, "XML");
                    var hdr = Utils.AddNode(root, "HEADER");
                    Utils.AddNode(hdr, "TABLE_NAME", "REFUS");
                    order.ToXmlRefusal(hdr);
                    var rows = Utils.AddNode(root, "ROWS");

                    foreach (var item in order.Items)
                    {
                        var row = Utils.AddNode(rows, "ROW");
                        item.ToXmlRefusal(row);
                    }
                    var fullname = Path.Combine(dir, name);
                    doc.Save(fullname);
                    am.Send(fullname, Path.GetFileName(fullname));
                }
            }
        }
        /// <summary>
        /// Each order clears the temporary folder and writes DEF&lt;number&gt;.INI, for example
        /// DEF7_1.INI for number "7/1". It then creates an empty DEF7_1.INI.FLG file. The flag is
        /// sent only after the INI has been sent and the flag file handle closed.
        /// </summary>
        public void RefusalUnloadFarmMarket(IList<ORDERS> orders, CONFIGURATION_IMPORT confImport, AccessPointManager apm)
        {
            foreach (var order in orders)
            {
                var dir = Utils.TempDir();
                Utils.ClearFolder(dir);
                string txt = ConvertToIni(order);
                var fileName = Path.Combine(dir, String.Format("DEF{0}.INI", order.DOC_NUM.Replace('/', '_')));
                var fileNameFlg = fileName + ".FLG";
                StreamWriter writer = File.CreateText(fileName);
                try
                {
                    writer.Write(txt);
                }
                finally
                {
                    writer.Close();
                }
                FileStream flgFile = File.Create(fileNameFlg);
                try
                {
                    apm.Send(fileName, Path.GetFileName(fileName));
                }
                finally
                {
                    flgFile.Close();
                }
                apm.Send(fileNameFlg, Path.GetFileName(fileNameFlg));
            }
        }

        /// <summary>
        /// Writes a [HEADER] section with the document number, comment and record count, then one
        /// [RecordN] section per item, numbered from 1. Two items give RECORDCOUNT=2, [Record1] and
        /// [Record2]. String.Format uses the current culture, so the decimal separator in KOLVO and
        /// CENA follows it.
        /// </summary>
        private string ConvertToIni(ORDERS order)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[HEADER]");
            sb.AppendLine(String.Format("ID={0}", order.DOC_NUM));
            sb.AppendLine(String.Format("COMMENT={0}", order.COMMENT));
            sb.AppendLine(string.Format("RECORDCOUNT={0}", order.Items.Count));
            for (int i = 0; i < order.Items.Count; i++)
            {
                sb.AppendLine();
                sb.AppendLine(string.Format("[Record{0}]", i + 1));
                sb.AppendLine(String.Format("RECORD_ID={0}", order.Items[i].GoodsCodeAsString));
                sb.AppendLine(String.Format("KOLVO={0}", order.Items[i].QUANTITY_PASS));
                sb.AppendLine(String.Format("CENA={0}", order.Items[i].PRICE));
            }

            return sb.ToString();
        }

        /// <summary>
        /// The invoice is created entirely by the procedure from the order id and modifier, with no
        /// time limit.
        /// </summary>
        public void CreateInvoiceOutBaseBill(Guid idOrderGlobal, Guid idModifier)
        {
            using (var sqlCn = new SqlConnection(_bl.ConnectionString))
            {
                var comm = new SqlCommand("USP_CREATE_INVOICE_OUT_BASE_BILL", sqlCn);
                comm.CommandTimeout = 0;
                comm.CommandType = System.Data.CommandType.StoredProcedure;
                comm.Parameters.Add(new SqlParameter("@ID_ORDER_GLOBAL", SqlDbType.UniqueIdentifier)).Value = idOrderGlobal;
                comm.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = idModifier;
                sqlCn.Open();
                comm.ExecuteNonQuery();
            }
        }

		public void Del(DataRowItem item)
		{
			CustomDataService.ExecStoredProc("USP_ORDERS_DEL", CustomDataService.CreateSqlParameter("@id_order_global", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
		}

		public void Close(DataRowItem item)
		{
			CustomDataService.ExecStoredProc("USP_ORDERS_CLOSE", CustomDataService.CreateSqlParameter("@id_order_global", SqlDbType.UniqueIdentifier, item.Guid)).AsNonQuery();
		}
    }
}
