/*
 * Stores and serves invoice documents in a SQL Server database. It loads an invoice with its
 * items, supplier margins, marking codes and SGTINs from one multi-table result. It saves an
 * invoice as one XML document through a stored procedure and posts, unposts, deletes or restores
 * it by global id. Each method works through the shared data-service object or a fresh connection
 * built from that object's connection string, and the only value kept between calls is the cached
 * own-contractor id. It also keeps a per-supplier cache of digital invoices filled through session
 * temp tables, matches goods by upper-cased name and manufacturer plus their transliterations,
 * reads XML system options for sum correction, and imports invoices while recording each file's
 * status as completed or failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using MugenInjection;
using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using Logger = ralraRex.MetaData.Core.Logger;
using ralraRex.Pricing.Server;
using ralraRex.Gardelia;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.CommonEx.Base.BlUtils;
using ralraRex.MetaData.Extensions;
using ralraRex.Dictionary.Server;
using System.Xml;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.ChangeLog;
using ralraRex.ChangeLog.Interfaces;
using ralraRex.ChangeLog.Models;
using ralraRex.Common.ContextBound;

namespace ralraRex.Invoice.Server
{
    /// <summary>
    /// Holds no per-invoice state, so one instance can serve many unrelated calls; every database
    /// call is made inside the method that needs it.
    /// </summary>
    public class INVOICE_BL
    {
        /// <summary>
        /// Runs ad hoc SQL text, and its connection string is the one the fresh SqlConnection
        /// objects in this class are built from.
        /// </summary>
        private readonly DataService_BL bl;
        /// <summary>
        /// Writes import file status, and is reached only through the two UpdateFileStatus
        /// overloads.
        /// </summary>
        private readonly InvoiceImportStatus_BL2 iis_bl;
        private INVOICE_ITEM_BL itemBl;
        /// <summary>
        /// Filled lazily by ContractorSelf; the value zero stands for "not read yet".
        /// </summary>
        private long _contractorSelf;

        /// <summary>
        /// Builds the three helpers without a connection string; this is the only difference from
        /// the other constructor.
        /// </summary>
        public INVOICE_BL()
        {
            bl = new DataService_BL();
            itemBl = new INVOICE_ITEM_BL();
            iis_bl = new InvoiceImportStatus_BL2();
        }

        /// <summary>
        /// Passes the same connection string to each helper, so loads, saves and import-status
        /// updates of this instance go to one database.
        /// </summary>
        public INVOICE_BL(string connectionString)
        {
            bl = new DataService_BL(connectionString);            
            itemBl = new INVOICE_ITEM_BL(connectionString);
            iis_bl = new InvoiceImportStatus_BL2(connectionString);
        }

        /// <summary>
        /// Loads the full invoice with advanced metrics and not as a copy, on a connection disposed
        /// when the call returns.
        /// </summary>
        public INVOICE Load(Guid id_global)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            {
                return Load(id_global, false, con);
            }
        }

        /// <summary>
        /// Loads the ids one at a time in list order, so the result has one entry per id,
        /// duplicates included. An id with no header row yields an empty INVOICE, not null. An
        /// empty id list gives an empty result.
        /// </summary>
        public List<INVOICE> LoadMany(List<Guid> id_globals, bool isShowAdvancedMetric = true)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            {
                var res = new List<INVOICE>();
                foreach (var id_global in id_globals)
                {
                    var inv = Load(id_global, false, con, isShowAdvancedMetric);
                    res.Add(inv);
                }
                return res;
            }
        }

        /// <summary>
        /// Same as the full load but sends 0 for the advanced-metric flag; the caller can still ask
        /// for a copy.
        /// </summary>
        public INVOICE LoadLigth(Guid id_global, bool isCopy = false)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            {
                return Load(id_global, isCopy, con, false);
            }
        }
        
        public INVOICE Load(Guid id_global, bool isCopy, bool isShowAdvancedMetric = true)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            {
                return Load(id_global, isCopy, con, isShowAdvancedMetric);
            }
        }

        /// <summary>
        /// Runs usp_invoice_load and builds the invoice from its result tables: table 0 is the
        /// header and table 1 the items. The meaning of tables 2 and later depends on whether the
        /// id is empty.
        /// </summary>
        public INVOICE Load(Guid id_global, bool isCopy, SqlConnection con, bool isShowAdvancedMetric = true)
        {
            // Guid.Empty is sent as NULL, which asks for a blank invoice, and the booleans go as 1
            // or 0. Example: a real id with isCopy true and metrics false gives "exec
            // usp_invoice_load '<id>', 1, 0".
            using (var ds = bl.Execute(string.Format("exec usp_invoice_load {0}, {1}, {2}",
                id_global == Guid.Empty ? "NULL" : "'" + id_global + "'",
                isCopy ? 1 : 0, isShowAdvancedMetric ? 1 : 0)))
            {
                var loader = new SqlLoader<INVOICE>(bl);
                var invoice = loader.GetList(ds.Tables[0]).FirstOrDefault();
                // With no header row, for example for a new invoice or an id that matches nothing,
                // an object is still created, so callers of every Load overload get an invoice,
                // never null.
                if(invoice == null)
                {
                    invoice = new INVOICE();
                }
                // Items from table 1 are appended to whatever Items the header object already
                // holds, in row order.
                var loaderItems = new SqlLoader<INVOICE_ITEM>(bl);
                invoice.Items.AddRange(loaderItems.GetList(ds.Tables[1]));
                // For a new invoice, table 2 supplies the default supplier and table 3 the default
                // recipient. Each is read only when the table exists and has a row, and only its
                // first row is used.
                if (id_global == Guid.Empty)
                {
                    if (ds.Tables.Count > 2 && ds.Tables[2].Rows.Count > 0)
                    {
                        invoice.ID_CONTRACTOR_SUPPLIER = ds.Tables[2].Rows[0].GetLong("ID");
                        invoice.CONTRACTOR_SUPPLIER_NAME = ds.Tables[2].Rows[0].GetString("NAME");
                        invoice.SUPPLIER_DATE_LIC_END = ds.Tables[2].Rows[0].GetDate("SUPPLIER_DATE_LIC_END");
                    }
                    if (ds.Tables.Count > 3 && ds.Tables[3].Rows.Count > 0)
                    {
                        invoice.ID_CONTRACTOR = ds.Tables[3].Rows[0].GetLong("ID_CONTRACTOR");
                        invoice.CONTRACTOR_TO_NAME = ds.Tables[3].Rows[0].GetString("NAME");
                    }
                        
                }
                else if (ds.Tables.Count > 2 && ds.Tables[2].Rows.Count > 0)
                {

                    // For an existing invoice, table 2 holds supplier margin rows keyed by item
                    // global id. The dictionary caches each lookup, including a miss stored as
                    // null, so each item id is searched in Items only once and margin rows for
                    // unknown items are dropped.
                    var dicItem = new Dictionary<Guid, INVOICE_ITEM>();
                    foreach (DataRow r in ds.Tables[2].Rows)
                    {
                        var itemGuid = r.GetGuid("ID_INVOICE_ITEM_GLOBAL");
                        if (!dicItem.ContainsKey(itemGuid))
                            dicItem[itemGuid] = invoice.Items.FirstOrDefault(item =>
                                item.ID_INVOICE_ITEM_GLOBAL.Equals(itemGuid));
                        if (dicItem[itemGuid] != null)
                        {
                            // Each row adds one margin step to its item, with step number, price,
                            // percent and sum taken from the row.
                            dicItem[itemGuid].AddSupplierMargin(Convert.ToInt32(r.GetInt("NUMBER")), r.GetDecimal("PRICE"), r.GetDecimal("PERCENT"), r.GetDecimal("SUM"));
                        }
                    }

                }
                if (ds.Tables.Count > 3)
                {
                    #region Kiz
                    // Items are indexed by global id. When ids repeat, the first item is kept, so
                    // marking codes and SGTINs for that id all attach to it.
                    var dicItem = new Dictionary<Guid, INVOICE_ITEM>();
                    foreach (INVOICE_ITEM i in invoice.Items)
                    {
                        if (!dicItem.ContainsKey(i.ID_INVOICE_ITEM_GLOBAL))
                            dicItem.Add(i.ID_INVOICE_ITEM_GLOBAL, i);
                    }

                    if (ds.Tables[3].Rows.Count > 0)
                    {
                        var kizLoader = new SqlLoader<KizItem>(bl);
                        // Marking codes whose ID_DOCUMENT_ITEM matches no item of this invoice are
                        // skipped without error.
                        foreach (var kiz in kizLoader.GetList(ds.Tables[3]))
                        {
                            if (dicItem.ContainsKey(kiz.ID_DOCUMENT_ITEM))
                                dicItem[kiz.ID_DOCUMENT_ITEM].Kiz.Add(kiz);
                        }
                    }
                    // Table 4 holds SGTINs. A row with a null item id, or with an id not among the
                    // items, is skipped.
                    if (ds.Tables.Count > 4 && ds.Tables[4].Rows.Count > 0)
                    {
                        var sgtinsLoader = new SqlLoader<SGTIN>(bl);
                        foreach (var s in sgtinsLoader.GetList(ds.Tables[4]))
                        {
                            if (s.ID_INVOICE_ITEM_GLOBAL != null)
                            {
                                if (dicItem.ContainsKey(s.ID_INVOICE_ITEM_GLOBAL.Value))
                                    dicItem[s.ID_INVOICE_ITEM_GLOBAL.Value].SGTINs.Add(s);
                            }
                        }
                    }
                    #endregion
                }

                return invoice;
            }
        }

        /// <summary>
        /// Returns the first row of USP_CONTRACTOR_LOAD as a contractor, or null when the procedure
        /// returns no rows.
        /// </summary>
        public CONTRACTOR GetContractorSupplier(long contractorId)
        {
            using (var ds = bl.Execute(string.Format("EXEC USP_CONTRACTOR_LOAD {0}", contractorId)))
            {
                var loader = new SqlLoader<CONTRACTOR>(bl);
                if (ds.Tables[0].Rows.Count > 0)
                    return loader.GetList(ds.Tables[0])[0];
            }
            return null;
        }

        /// <summary>
        /// Collects the first column of USP_GTD_SUGGEST for the typed key and goods, in reader
        /// order. Empty strings are dropped and duplicates are kept as returned.
        /// </summary>
        public IEnumerable<string> SuggestIssuedBy(string key, long id_goods)
        {
            var numbers = new List<string>();
            using (var con = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_GTD_SUGGEST", con))
            {
                cmd.Parameters.Add(new SqlParameter("@NAME", SqlDbType.VarChar, 1024)).Value = key;
                cmd.Parameters.Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt)).Value = id_goods;
                cmd.CommandType = CommandType.StoredProcedure;
                con.Open();
                using (var rdr = cmd.SqlCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        string number = rdr.GetString(0);
                        if (!string.IsNullOrEmpty(number))
                            numbers.Add(number);
                    }
                }
            }
            return numbers;
        }

        /// <summary>
        /// Список складов поставщика
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public List<STORE> GetStoreListByContractor(long id)
        {
            // Maps every row of the first result table to a store; an empty table gives an empty
            // list.
            using (var ds = bl.Execute(String.Format("exec USP_GET_STORE_LIST_BY_CONTRACTOR {0}", id)))
            {
                var loader = new SqlLoader<STORE>(bl);
                return loader.GetList(ds.Tables[0]);
            }
        }

        /// <summary>
        /// Saves with change logging switched on.
        /// </summary>
        public INVOICE Save(INVOICE invoice, string xmlLoggerContext = null)
        {
            return Save(invoice, xmlLoggerContext, true);
        }

        /// <summary>
        /// Checks for an open inventory session, aligns marking-code links, serialises the invoice
        /// to XML and hands it to USP_INVOICE_SAVE, which returns the global id. A change-log entry
        /// is written only when useLog is set.
        /// </summary>
        public INVOICE Save(INVOICE invoice, string xmlLoggerContext, bool useLog)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            {
                // Runs before the document is built or sent, so whatever it enforces takes effect
                // before any write.
                InventorySessionLock.CheckExistsOpenedInventorySession();

                // Must run before GetDocument, so the XML is built from the relinked marking
                // codes.
                SynchronizeKizItems(invoice);

                // The id before saving is kept to tell below whether the save created a new
                // invoice or modified an existing one.
                var oldGuid = invoice.ID_INVOICE_GLOBAL;
                var doc = GetDocument(invoice);

                using (var cmd = new SqlCommandEx("USP_INVOICE_SAVE", con))
                {
                    cmd.Parameters.Add(new SqlParameter("@DOC", SqlDbType.NText)).Value = doc.InnerXml;
                    cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Direction
                        = ParameterDirection.Output;
                    // The logging context parameter is added only when it is non-null.
                    if (xmlLoggerContext != null)
                        cmd.Parameters.Add(new SqlParameter("@XML_LOGGER_CONTEXT", SqlDbType.VarChar)).Value =
                            xmlLoggerContext;
                    cmd.CommandType = CommandType.StoredProcedure;
                    con.Open();
                    cmd.ExecuteNonQuery();
                    // The procedure's output id replaces the invoice's id, so a new invoice comes
                    // back carrying its assigned id.
                    invoice.ID_INVOICE_GLOBAL = (Guid) cmd.Parameters["@ID_GLOBAL"].Value;

                    if (useLog)
                    {
                        var changeLogger = ContainerLocator.Container.Get<IChangeLogger>();
                        // Equal ids before and after are logged as Modify. A changed id, for
                        // example Guid.Empty before and a fresh id after, is logged as Save.
                        changeLogger.Log(invoice,
                            oldGuid.Equals(invoice.ID_INVOICE_GLOBAL) ? ChangeType.Modify : ChangeType.Save);
                    }

                    return invoice;
                }
            }
        }

        /// <summary>
        /// Points every marking code of every item at its owning invoice and item, and rewrites
        /// only codes where either id differs.
        /// </summary>
        private void SynchronizeKizItems(INVOICE invoice)
        {
            // Items are processed in parallel, and each lambda writes only to codes taken from its
            // own item's list.
            invoice.Items.AsParallel().ForAll(item =>
            {
                // Example: a code still carrying another invoice's ID_DOCUMENT, or Guid.Empty from
                // a new line, is selected here and rewritten to this invoice and this item.
                var emptiedItems = item.Kiz.AsParallel()
                    .Where(w => w.ID_DOCUMENT_ITEM != item.ID_INVOICE_ITEM_GLOBAL
                                || w.ID_DOCUMENT != invoice.ID_INVOICE_GLOBAL)
                    .ToList();

                if (emptiedItems.Any())
                {
                    emptiedItems.AsParallel().ForAll(ki =>
                    {
                        ki.ID_DOCUMENT = invoice.ID_INVOICE_GLOBAL;
                        ki.ID_DOCUMENT_ITEM = item.ID_INVOICE_ITEM_GLOBAL;
                    });
                }
            });
        }

        /// <summary>
        /// Stores the checksum-valid flag as 1 or 0 for the invoice with this global id.
        /// </summary>
        public void SaveCRCValid(Guid guid, bool isCRCValid)
        {
            bl.Execute(string.Format("exec USP_INVOICE_SAVE_ISCRCVALID {0}, {1}",
                guid.GuidToString(), isCRCValid ? 1 : 0));
        }

        /// <summary>
        /// Builds an &lt;INVOICE&gt; element filled by the invoice itself, with an &lt;ITEMS&gt;
        /// child holding one &lt;ITEM&gt; per item in list order. Save and WasChanged both send
        /// this same shape.
        /// </summary>
        public XmlDocument GetDocument(INVOICE invoice)
        {
            var blCont = new CONTRACTOR2_BL(bl.ConnectionString);
            var supplier = blCont.Load(invoice.ID_CONTRACTOR_SUPPLIER);

            var doc = new XmlDocument();
            var xINVOICE = doc.AddNode("INVOICE", "");
            invoice.ToXml(xINVOICE);
            var xItems = xINVOICE.AddNode("ITEMS", "");
            foreach (INVOICE_ITEM item in invoice.Items)
            {
                var xn = xItems.AddNode("ITEM", "");
                // Each item also receives the invoice's global id, so every item row names its
                // owner.
                item.ToXml(xn, invoice.ID_INVOICE_GLOBAL);
            }
            return doc;
        }

        /// <summary>
        /// Returns true only when the AUTO_FILLING_INCOMING_BILL option evaluates to 1. No row
        /// gives 0 from SingleOrDefault and therefore false.
        /// </summary>
        public bool FillBill()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                conn.OpenConnection();
                return conn.Query<int>("select dbo.FN_SYS_OPTION_VALUE('AUTO_FILLING_INCOMING_BILL')").SingleOrDefault() == 1;
            }
        }

        /// <summary>
        /// Deletes first. Then, when change logging is enabled, it reloads the invoice and logs it
        /// as deleted, so the log entry comes from a load made after the delete procedure has run.
        /// </summary>
        public void Delete(Guid guid)
        {
            // The empty using block disposes the returned result at once. Guid.Empty is sent as
            // null.
            using (bl.Execute(string.Format("exec USP_INVOICE_DEL {0}", guid == Guid.Empty ? "null" : "'" + guid + "'"))) { }   
            var changeLogConfiguration = ContainerLocator.Container.Get<IChangeLogConfiguration>();
            if (changeLogConfiguration.IsEnabled)
            {
                var invoice = Load(guid);
                var changeLogger = ContainerLocator.Container.Get<IChangeLogger>();
                changeLogger.Log(invoice, ChangeType.Delete);
            }
        }

        /// <summary>
        /// Runs USP_INVOICE_RESTORE for the id, sending Guid.Empty as null, and writes no
        /// change-log entry.
        /// </summary>
        public void Restore(Guid guid)
        {
            using (bl.Execute(string.Format("exec USP_INVOICE_RESTORE {0}", guid == Guid.Empty ? "null" : "'" + guid + "'"))) { }   
            
        }

		/// <summary>
		/// Posts the invoice on behalf of the current security-context user.
		/// </summary>
		public void Proc(Guid invoiceGuid)
	    {
	        Proc(invoiceGuid, SecurityContextEx.USER_GUID);
	    }

        /// <summary>
        /// Posts with an explicit user, and both ids are formatted by GuidToString.
        /// </summary>
        public void Proc(Guid invoiceGuid, Guid userGuid)
        {
            using (bl.Execute(string.Format("exec USP_INVOICE_PROC {0}, {1}", invoiceGuid.GuidToString(), userGuid.GuidToString()))) { }
        }

        /// <summary>
        /// Reverses posting as the current user.
        /// </summary>
        public void UnProc(Guid guid)
        {
            using (bl.Execute(string.Format("exec USP_INVOICE_UNPROC {0}, {1}", guid.GuidToString(), SecurityContextEx.USER_GUID.GuidToString()))) { }   
        }

        /// <summary>
        /// Differs from UnProc only by the extra 'FORCE' argument passed to the same procedure.
        /// </summary>
        public void UnProcForce(Guid guid)
        {
            using (bl.Execute(string.Format("exec USP_INVOICE_UNPROC {0}, {1}, 'FORCE' ", guid.GuidToString(), SecurityContextEx.USER_GUID.GuidToString()))) { }   
        }

        /// <summary>
        /// Returns true when USP_INVOICE_EXISTS returns at least one row. A null mnemocode is sent
        /// as an empty string, and the adapter opens and closes the connection itself.
        /// </summary>
        public bool InvoiceExists(string mnemocode)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommand("exec USP_INVOICE_EXISTS @MNEMOCODE", con))
            using (var ad = new SqlDataAdapter(cmd))
            using (var ds = new DataSet())
            {
                cmd.Parameters.Add("@MNEMOCODE", SqlDbType.NVarChar).Value = mnemocode ?? string.Empty;
                ad.Fill(ds);
                return ds.Tables[0].Rows.Count != 0;
            }
        }

        /// <summary>
        /// Returns the first cell only when a table, a row and a column exist and that column is
        /// Int64. Any other shape, such as an int column or no rows, gives 0.
        /// </summary>
        public long GetPricingModelByStoreId(long idStore)
        {
            using (var ds = bl.Execute(string.Format("exec USP_INVOICE_GET_PRICING_MODEL_BY_STORE_ID {0}", idStore)))
            {
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Columns.Count > 0 &&
                    ds.Tables[0].Columns[0].DataType == typeof(Int64))
                {
                    return ds.Tables[0].Rows[0].GetLong(0);
                }
            }
            return 0L;
        }

        /// <summary>
        /// Sends the supplier sum without VAT and the supplier VAT sum as a small XML document to
        /// the older correction procedure. The idGlobal argument, not the invoice's own id, selects
        /// the invoice.
        /// </summary>
        public void CorrectInvoiceSum(INVOICE item, Guid idGlobal, bool allowImportant)
        {
            var doc = GetDocument4Correction(item);

            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                conn.OpenConnection();
                conn.Query("dbo.USP_INVOICE_CORRECT_SUM_OLD", new {doc = doc.InnerXml, idInvoice = idGlobal, IsImportant = allowImportant}, commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// Passes the sum without VAT and each supplier VAT-rate sum as named parameters, together
        /// with whether important goods may be corrected.
        /// </summary>
        public void CorrectInvoiceSum(decimal sumSupplierWithoutVat, decimal vat10SumSupplier, decimal vat18SumSupplier,
            decimal vat20SumSupplier, Guid idInvoiceGlobal, bool allowImportant)
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                conn.OpenConnection();
                // Query is only used to run the procedure, and any rows it returns are ignored;
                // Dapper opens the connection if it is closed.
                conn.Query("dbo.USP_INVOICE_CORRECT_SUM",
                    new
                    {
                        idInvoice = idInvoiceGlobal,
                        SumSupplier = sumSupplierWithoutVat,
                        Vat10SumSupplier = vat10SumSupplier,
                        Vat18SumSupplier = vat18SumSupplier,
                        Vat20SumSupplier = vat20SumSupplier,
                        IsImportant = allowImportant,
                    },
                    commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// Starts from defaults (block off, maximum 3 percent, important off) and overrides each
        /// value found as a child element of the CORRECT_SUM option XML. An absent option keeps all
        /// defaults.
        /// </summary>
        public void GetCorrectionOptions(out bool enableBlock,
                                         out int maxPercent,
                                         out bool allowImportant)
        {
            enableBlock = false;
            allowImportant = false;
            maxPercent = 3;

            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                // The scalar option value is mapped to an XmlDocument; Dapper opens and closes the
                // connection around the call.
                var option = conn.Query<XmlDocument>("SELECT dbo.FN_SYS_OPTION_VALUE('CORRECT_SUM')").SingleOrDefault();
                if (option != null)
                {
                    var xmlRoot = option.DocumentElement;
                    foreach (XmlNode xroot in xmlRoot)
                    {
                        switch (xroot.Name)
                        {
                            case "ENABLE_BLOCK":
                                // Only the exact text "1" turns a flag on; any other text, such as
                                // "true", leaves it off.
                                enableBlock = xroot.InnerText == "1";
                                break;
                            case "MAX_PERCENT":
                                // int.Parse throws on text that is not a whole number, for example
                                // "3%", and nothing here catches that exception.
                                maxPercent = int.Parse(xroot.InnerText);
                                break;
                            case "ALLOW_IMPORTANT":
                                allowImportant = xroot.InnerText == "1";
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the INVOICE_ROW_COLORS option as XML, or null when the query gives no row.
        /// </summary>
        public XmlDocument GetRowColors()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                var option = conn.Query<XmlDocument>("SELECT dbo.FN_SYS_OPTION_VALUE('INVOICE_ROW_COLORS')").SingleOrDefault();

                return option;
            }
        }

        /// <summary>
        /// Scans the CORRECT_SUM option for the first ENABLE_DIVIDE child and returns whether its
        /// text is "1". A missing option or element gives false.
        /// </summary>
        public bool DividedByRateCorrection()
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                var option = conn.Query<XmlDocument>("SELECT dbo.FN_SYS_OPTION_VALUE('CORRECT_SUM')").SingleOrDefault();
                if (option == null)
                {
                    return false;
                }
                var xmlRoot = option.DocumentElement;
                foreach (XmlNode xroot in xmlRoot)
                {
                    switch (xroot.Name)
                    {
                        case "ENABLE_DIVIDE":
                            return xroot.InnerText == "1";
                        default:
                            continue;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds an &lt;XML&gt; root with two children, the supplier sum without VAT and the
        /// supplier VAT sum, as read by the older correction procedure.
        /// </summary>
        private XmlDocument GetDocument4Correction(INVOICE item)
        {
            var doc = new XmlDocument();

            var xRoot = doc.AddNode("XML");

            xRoot.AddNode("SUM_SUPPLIER_WITHOUT_VAT", item.SUM_SUPPLIER_WITHOUT_VAT);
            xRoot.AddNode("SVAT_SUPPLIER", item.SVAT_SUPPLIER);

            return doc;
        }

        /// <summary>
        /// Sends the same XML that Save would send to USP_INVOICE_WAS_CHANGED. Only an int result
        /// of 1 means changed; null, DBNull or a value of another type gives false.
        /// </summary>
        public bool WasChanged(INVOICE invoice)
        {
            var doc = GetDocument(invoice);
            using (var con = new SqlConnection(bl.ConnectionString))
            {
                using (var cmd = new SqlCommandEx("USP_INVOICE_WAS_CHANGED", con))
                {
                    cmd.Parameters.Add(new SqlParameter("@DOC", SqlDbType.NText)).Value = doc.InnerXml;
                    cmd.CommandType = CommandType.StoredProcedure;
                    con.Open();
                    var result = cmd.ExecuteScalar();
                    if (result is int)
                    {
                        return (int)result == 1;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Обязательны ли поля "Разрешительный документ" и "Регистрационное удостоверение" 
        /// для параметров накладной на закладке "Параметры"
        /// </summary>
        /// <param name="_invoice"></param>
        /// <returns></returns>
        public bool InvoiceMandatory(INVOICE _invoice)
        {
            using (new SqlConnection(bl.ConnectionString))
            {
                // The option counts only when its value is the affirmative text and the supplier's
                // first contractor row has use_vat = 1. The CASE maps every other combination to
                // the negative text.
                using (var ds = bl.Execute(
                    string.Format(@"SELECT VALUE = CASE WHEN VALUe='Да' and 
                    (select top 1 use_vat from contractor where id_contractor={0})=1 
                    THEN 'Да' ELSE 'Нет' END FROM SYS_OPTION WHERE CODE='SUPPLIER_AND_INVOICES_ARE_MANDATORY'", _invoice.ID_CONTRACTOR_SUPPLIER)))
                {
                    if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count > 0)
                    {
                        // True only when there is exactly one result table and its first cell
                        // equals the affirmative text; an empty table gives false.
                        return (ds.Tables[0].Rows[0][0].ToString() == "Да"? true : false);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the CHECK_INVOICE_TOTAL_AMOUNT_V2 option as a typed settings object, writing a
        /// trace line first.
        /// </summary>
        public SysOptionCheckInvoiceTotalAmount GetCheckTotalSumSettings()
        {
            Logger.Trace("Получение значения константы CHECK_INVOICE_TOTAL_AMOUNT_V2");
            var value = SysOption.GetValue<SysOptionCheckInvoiceTotalAmount>("CHECK_INVOICE_TOTAL_AMOUNT_V2");
            return value;
        }

        /// <summary>
        /// Removes a supplier's cached digital invoices for one file. Supplier 0 is a no-op, and
        /// failures are logged with the file name rather than thrown.
        /// </summary>
        public void DeleteInvoiceCache(long supplierId, string fileName)
        {
            if (supplierId == 0L)
                return;

            try
            {
                using (var conn = new SqlConnection(bl.ConnectionString))
                using (var command = new SqlCommand("USP_INVOICE_CACHE_DELETE", conn) { CommandType = CommandType.StoredProcedure })
                {
                    conn.Open();
                    command.Parameters.AddWithValue("@ID_SUPPLIER", supplierId);
                    command.Parameters.AddWithValue("@FILE_NAME", fileName);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Ошибка при удалении кэша ПН: {0}", fileName));
                Logger.Error(e.ToString());
            }
        }

        /// <summary>
        /// Creates the session temp tables #Invoice and #InvoiceItem on the given open connection
        /// and bulk-copies one header row and all item rows into them. The tables last only as long
        /// as that connection, so USP_INVOICE_CACHE_SAVE must run on the same connection
        /// afterwards.
        /// </summary>
        private void PrepareInvoiceCacheSaving(SqlConnection connection, IDigitalInvoice invoice)
        {
            var query = @"
create table #Invoice (
    [Consignee] [nvarchar](255),
	[Date] [datetime],
	[DocumentNumber] [nvarchar](255),
	[GK] [nvarchar](255),
	[LotNum] [nvarchar](255),
	[MCode] [nvarchar](255),
	[Payer] [nvarchar](255),
	[PayerCode] [nvarchar](255),
	[Recipient] [nvarchar](255),
	[RecipientCode] [nvarchar](255),
	[Sum] [money],
	[SumByItems] [money],
	[Supplier] [nvarchar](255),
	[SupplierCode] [nvarchar](255)
)

create table #InvoiceItem (
	[Important] [bit],
	[RegisterPrice] [money],
	[Barcode] [nvarchar](255),
	[Country] [nvarchar](255),
	[Goods] [nvarchar](255),
	[GoodsCode] [nvarchar](255),
	[Manufacturer] [nvarchar](255),
	[ManufacturerPriceWithoutVat] [money],
	[Quantity] [money],
	[Series] [nvarchar](255),
	[SupplierPrice] [money],
	[SupplierPriceWithoutVat] [money],
	[PRODUCER_RELEASE_DATE] [datetime]
)";

            // The tables are created as a separate command first, so the bulk copies below find
            // them on this connection.
            using (var command = new SqlCommand(query, connection) { CommandType = CommandType.Text })
            {
                command.ExecuteNonQuery();
            }

            // With no column mappings set, SqlBulkCopy matches columns by position, so the
            // DataTable column order must follow the temp table definitions above.
            using (var copier = new SqlBulkCopy(connection))
            {
                copier.DestinationTableName = "#Invoice";
                copier.WriteToServer(ConvertToDataTable(invoice));
            }

            using (var copier = new SqlBulkCopy(connection))
            {
                copier.DestinationTableName = "#InvoiceItem";
                copier.WriteToServer(ConvertToDataTable(invoice.Items));
            }
        }

        /// <summary>
        /// Builds a one-row table whose 14 columns follow the column order of #Invoice.
        /// </summary>
        private DataTable ConvertToDataTable(IDigitalInvoice invoice)
        {
            return new DataTable()
            {
                Columns =
                {
                    { "Consignee", typeof(string) },
                    { "Date", typeof(DateTime) },
                    { "DocumentNumber", typeof(string) },
                    { "GK", typeof(string) },
                    { "LotNum", typeof(string) },
                    { "MCode", typeof(string) },
                    { "Payer", typeof(string) },
                    { "PayerCode", typeof(string) },
                    { "Recipient", typeof(string) },
                    { "RecipientCode", typeof(string) },
                    { "Sum", typeof(decimal) },
                    { "SumByItems", typeof(decimal) },
                    { "Supplier", typeof(string) },
                    { "SupplierCode", typeof(string) }
                },
                Rows =
                {
                    { invoice.Consignee, invoice.Date, invoice.DocumentNumber, invoice.GK, invoice.LotNum,
                        invoice.MCode, invoice.Payer, invoice.PayerCode, invoice.Recipient, invoice.RecipientCode,
                        invoice.Sum, invoice.SumByItems, invoice.Supplier, invoice.SupplierCode }
                }
            };
        }

        /// <summary>
        /// Builds one row per item, with 13 columns in the column order of #InvoiceItem. An empty
        /// item sequence gives a table with columns only, so no item rows are copied.
        /// </summary>
        private DataTable ConvertToDataTable(IEnumerable<IDigitalInvoiceItem> invoiceItems)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add("Important", typeof(bool));
            dataTable.Columns.Add("RegisterPrice", typeof(decimal));
            dataTable.Columns.Add("Barcode", typeof(string));
            dataTable.Columns.Add("Country", typeof(string));
            dataTable.Columns.Add("Goods", typeof(string));
            dataTable.Columns.Add("GoodsCode", typeof(string));
            dataTable.Columns.Add("Manufacturer", typeof(string));
            dataTable.Columns.Add("ManufacturerPriceWithoutVat", typeof(decimal));
            dataTable.Columns.Add("Quantity", typeof(decimal));
            dataTable.Columns.Add("Series", typeof(string));
            dataTable.Columns.Add("SupplierPrice", typeof(decimal));
            dataTable.Columns.Add("SupplierPriceWithoutVat", typeof(decimal));
            dataTable.Columns.Add("PRODUCER_RELEASE_DATE", typeof(DateTime));

            foreach (var item in invoiceItems)
            {
                dataTable.Rows.Add(new object[] { item.Important, item.RegisterPrice, item.Barcode, item.Country, item.Goods,
                    item.GoodsCode, item.Manufacturer, item.ManufacturerPriceWithoutVat, item.Quantity, item.Series, item.SupplierPrice, item.SupplierPriceWithoutVat, item.PRODUCER_RELEASE_DATE });
            }

            return dataTable;
        }

        /// <summary>
        /// Replaces the cache of one supplier file. It first deletes the old cache, then for each
        /// invoice opens a fresh connection, fills the temp tables and calls
        /// USP_INVOICE_CACHE_SAVE, so each invoice's temp tables disappear when its connection
        /// closes.
        /// </summary>
        public void SaveInvoiceCache(long supplierId, string fileName, IEnumerable<IDigitalInvoice> invoiceList)
        {
            try
            {
                Logger.Debug("Сохраняем кэш ПН в БД");
                // Runs before any save so the file's old rows are gone first. This call logs its
                // own errors instead of throwing, so saving goes on even if the delete failed.
                DeleteInvoiceCache(supplierId, fileName);

                foreach (var invoice in invoiceList)
                {
                    using(var conn = new SqlConnection(bl.ConnectionString))
                    {
                        conn.Open();
                        PrepareInvoiceCacheSaving(conn, invoice);
                        using (var cmd = new SqlCommand("USP_INVOICE_CACHE_SAVE", conn) { CommandType = CommandType.StoredProcedure })
                        {
                            cmd.Parameters.AddWithValue("@ID_SUPPLIER", supplierId);
                            cmd.Parameters.AddWithValue("@FILE_NAME", fileName);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                Logger.Debug("Кэш ПН успешно сохранен в БД");
            }
            catch (Exception e)
            {
                // Any failure stops the remaining invoices: those already saved stay in the cache,
                // and the error is logged, not thrown.
                Logger.Error(string.Format("Ошибка при сохранении кэша ПН: {0}", fileName));
                Logger.Error(e.ToString());
            }
        }

        /// <summary>
        /// Adds to result the cached invoices of one supplier whose file names are not yet keys of
        /// result, each with its items attached. Errors, including a null result, are logged rather
        /// than thrown.
        /// </summary>
        public void LoadInvoiceCache(long supplierId, Dictionary<string, IList<IDigitalInvoice>> result)
        {
            try
            {
                if (result == null)
                    throw new ArgumentNullException("result");

                var parameters = new DynamicParameters();
                parameters.Add("@ID_SUPPLIER", supplierId);
                List<CacheDigitalInvoice> invoices;
                List<CacheDigitalInvoiceItem> items;
                using (var conn = new SqlConnection(bl.ConnectionString))
                {
                    conn.Open();
                    // The procedure returns two result sets, read in order: first the invoices,
                    // then the items. The command timeout is 3600 seconds.
                    using (var reader = conn.QueryMultiple("dbo.USP_INVOICE_CACHE_LOAD", parameters, commandTimeout: 3600, commandType: CommandType.StoredProcedure))
                    {
                        invoices = reader.Read<CacheDigitalInvoice>().ToList();
                        items = reader.Read<CacheDigitalInvoiceItem>().ToList();
                    }
                }

                if (invoices.Any())
                {
                    // Keys are captured before anything is added, so a file already present in
                    // result is skipped as a whole.
                    var fileNames = result.AsParallel()
                        .Select(s => s.Key)
                        .ToList();

                    // The null filter keeps invoices whose FILE_NAME matched no key. Example: with
                    // key a.xml and cached invoices from a.xml and b.xml, only the b.xml invoices
                    // remain.
                    var notLoadedInvoices = invoices.AsQueryable()
                        .LeftOuterJoin(fileNames.AsQueryable(), s => s.FILE_NAME, d => d,
                            (s, d) => new {Loaded = s, FileName = d})
                        .Where(w => w.FileName == null)
                        .Select(s => s.Loaded)
                        .ToList();

                    // This parallel query is deferred and is evaluated where it is used below.
                    var needFullInvoicesIds = notLoadedInvoices.AsParallel().Select(s => s.ID_INVOICE_CACHE);

                    if (needFullInvoicesIds.Any())
                    {
                        // Items are grouped by cache id. An invoice with no cached items has no
                        // group, so the inner join below drops it and it never reaches result.
                        var invoiceItemsGroped = items
                            .Where(w => needFullInvoicesIds.Contains(w.ID_INVOICE_CACHE))
                            .GroupBy(g => g.ID_INVOICE_CACHE)
                            .Select(s => new {ID_INVOICE_CACHE = s.Key, s})
                            .ToList();

                        notLoadedInvoices.Join(invoiceItemsGroped, s => s.ID_INVOICE_CACHE, d => d.ID_INVOICE_CACHE,
                                (s, d) => new {Invoice = s, Items = d.s})
                            .ToList()
                            .AsParallel()
                            .ForAll(f =>
                            {
                                // ForAll runs these additions in parallel, so access to result is
                                // serialized by a lock.
                                f.Invoice.Items.AddRange(f.Items);
                                // The file names reaching this point are absent from result, so a
                                // list is created for a file on its first invoice.
                                lock (result)
                                {
                                    IList<IDigitalInvoice> list;
                                    if (!result.TryGetValue(f.Invoice.FILE_NAME, out list))
                                        result[f.Invoice.FILE_NAME] = list = new List<IDigitalInvoice>();
                                    list.Add(f.Invoice);
                                }
                            });
                    }
                }
            }
            catch (Exception e)
            {
                // The log line names the supplier id, since this load is not tied to one file.
                Logger.Error(string.Format("Ошибка при загрузке кэша ПН: {0}", supplierId));
                Logger.Error(e.ToString());
            }
        }

        /// <summary>
        /// Получить дефолтовый склад для поставщика
        /// </summary>
        /// <param name="idContractor"></param>
        /// <param name="storeType"></param>
        /// <returns></returns>
        public long GetStoreNortavel(long idContractor, string storeType)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            using (var command = new SqlCommand("USP_GET_STORE_NORTAVEL", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ID_CONTRACTOR", idContractor);
                command.Parameters.AddWithValue("STORE_TYPE", storeType);
                var idStoreOutParam = new SqlParameter("ID_STORE", SqlDbType.BigInt) { Direction = ParameterDirection.Output };
                command.Parameters.Add(idStoreOutParam);
                connection.Open();
                command.ExecuteNonQuery();
                // A DBNull output store id is returned as 0.
                return idStoreOutParam.Value == DBNull.Value ? 0 : (long)idStoreOutParam.Value;
            }
        }

        /// <summary>
        /// Runs USP_CREATE_DEFERRED_CHEQUE_BY_INVOICE for the numeric invoice id, passing
        /// dateReserve as RESERV_BEFORE.
        /// </summary>
        public void CreateDeferredCheque(long idInvoice, DateTime dateReserve)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            using (var command = new SqlCommand("USP_CREATE_DEFERRED_CHEQUE_BY_INVOICE", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ID_INVOICE", idInvoice);
                command.Parameters.AddWithValue("RESERV_BEFORE", dateReserve);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs USP_DELETE_DEFERRED_CHEQUE_BY_INVOICE for the numeric invoice id.
        /// </summary>
        public void DeleteDeferredCheque(long idInvoice)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            using (var command = new SqlCommand("USP_DELETE_DEFERRED_CHEQUE_BY_INVOICE", connection) { CommandType = CommandType.StoredProcedure })
            {
                command.Parameters.AddWithValue("ID_INVOICE", idInvoice);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Does nothing for a null or empty list. Otherwise it sends one &lt;ROW&gt; per pair
        /// (goods global id, register price) under &lt;XML&gt;, together with the supplier name and
        /// date; repeated goods ids are sent as separate rows.
        /// </summary>
        public void SaveRegisterPrices(string supplierName, DateTime supplierDate, List<Tuple<Guid, decimal>> registerPrices)
        {
            if (registerPrices == null || !registerPrices.Any())
            {
                return;
            }

            var data = new XmlDocument();
            var xml = data.AddNode("XML", (string)null);
            foreach (var goods in registerPrices)
            {
                var row = xml.AddNode("ROW", (string)null);
                row.AddNode("ID_GOODS_GLOBAL", goods.Item1);
                row.AddNode("REGISTER_PRICE", goods.Item2);
            }

            using (var connection = new SqlConnection(bl.ConnectionString))
            using (var command = new SqlCommandEx("USP_REGISTER_PRICE_INVOICE_SAVE", connection))
            {
                command.AddParameterIn("@SUPPLIER_NAME", SqlDbType.NVarChar, supplierName);
                command.AddParameterIn("@SUPPLIER_DATE", SqlDbType.DateTime, supplierDate);
                command.AddParameterIn("@XML_DATA", SqlDbType.NText, data.InnerXml);
                command.CommandType = CommandType.StoredProcedure;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public bool IsContractorSelf(long idContractor)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                // Returns the scalar result of dbo.IS_CONTRACTOR_SELF for the id; no row gives
                // false.
                return connection.QuerySingleOrDefault<bool>("SELECT dbo.IS_CONTRACTOR_SELF (@idContractor)", new { idContractor });
            }
        }

        /// <summary>
        /// Получить дефолтового контрагента для цифровой накладной
        /// </summary>
        /// <param name="idSupplier"></param>
        /// <param name="recipientCode"></param>
        /// <returns></returns>
        public long GetContractorRecipientForDigitalInvoice(long idSupplier, string recipientCode)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                connection.OpenConnection();
                // Looks up the code row with DATE_DELETED null for this supplier and code. No
                // match gives 0, and more than one match makes QuerySingleOrDefault throw.
                return connection.QuerySingleOrDefault<long>("SELECT ID_CONTRACTOR FROM dbo.CONTRACTOR_CODE WHERE ID_CONTRACTOR_PROVIDER = @IdSupplier AND CODE = @Code AND DATE_DELETED IS NULL",
                    new { IdSupplier = idSupplier, Code = recipientCode });
            }
        }

        /// <summary>
        /// Получить дефолтового склада для цифровой накладной
        /// </summary>
        /// <param name="idRecipient"></param>
        /// <returns></returns>
        public long GetStoreRecipientForDigitalInvoice(long idRecipient)
        {
            using (var connection = new SqlConnection(bl.ConnectionString))
            {
                connection.OpenConnection();

                var idStore = connection.QuerySingleOrDefault<long?>("SELECT dbo.FN_STORE_DEFAULT(@IdTable, @IdContractor, NULL, NULL)", new
                {
                    IdTable = 2L,
                    IdContractor = idRecipient
                });
                // A NULL result from the function becomes an exception asking the user to choose
                // the store by hand.
                if (idStore == null)
                {
                    throw new Exception("Не удалось подобрать склад получателя автоматически. Выберите склад вручную.");
                }

                return idStore.Value;
            }
        }

        /// <summary>
        /// Returns true when USP_KIZ_INVOICE_SGTINS_UNBINDED returns any row in its first table; no
        /// table or no rows gives false.
        /// </summary>
        public bool CanKizCancelPart(Guid invoiceId)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommandEx("USP_KIZ_INVOICE_SGTINS_UNBINDED", con))
            using (var ad = new SqlDataAdapter(cmd.SqlCommand))
            using (var ds = new DataSet())
            {
                cmd.AddParameterIn("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier, invoiceId);
                cmd.CommandType = CommandType.StoredProcedure;
                con.Open();
                ad.Fill(ds);

                return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
            }
        }

        /// <summary>
        /// Sends a freshly generated marking document id on every call, with document type
        /// InRefusal, so repeated calls send different ids for the same invoice.
        /// </summary>
        public void KizCancelPart(Guid invoiceId)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommand("USP_KIZ_DOCUMENT_INVOICE_CANCEL_PART", con))
            {
                cmd.Parameters.Add("@ID_KIZ_DOC_GLOBAL", SqlDbType.UniqueIdentifier).Value = Guid.NewGuid();
                cmd.Parameters.Add("@ID_DOCUMENT", SqlDbType.UniqueIdentifier).Value = invoiceId;
                cmd.Parameters.Add("@KIZ_DOC_TYPE", SqlDbType.NVarChar).Value = "InRefusal";
                cmd.CommandType = CommandType.StoredProcedure;
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the cancellation as the current user and returns the cancellation id set by the
        /// procedure, or Guid.Empty when it is left null.
        /// </summary>
        public Guid KizCancel(Guid invoiceId, string reason)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommand("USP_INVOICE_KIZ_CANCEL", con))
            {
                var outId = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier)
                {
                    Direction = ParameterDirection.Output
                };

                cmd.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier).Value = invoiceId;
                cmd.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                cmd.Parameters.Add(outId);

                cmd.CommandType = CommandType.StoredProcedure;

                con.Open();
                cmd.ExecuteNonQuery();

                return outId.Value != DBNull.Value ? outId.Value.GetGuid() : Guid.Empty;
            }
        }

        /// <summary>
        /// Works like KizCancel but also returns the procedure's text message, or null when none
        /// was set. The message parameter holds up to 4000 characters.
        /// </summary>
        public Guid KizCancelEx(Guid invoiceId, string reason, out string message)
        {
            using (var con = new SqlConnection(bl.ConnectionString))
            using (var cmd = new SqlCommand("USP_INVOICE_KIZ_CANCEL_EX", con))
            {
                var outId = new SqlParameter("@ID_KIZ_CANCEL_GLOBAL", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                var messageOut = new SqlParameter("@MESSAGE", SqlDbType.NVarChar, 4000) { Direction = ParameterDirection.Output };

                cmd.Parameters.Add("@ID_MODIFIER", SqlDbType.UniqueIdentifier).Value = SecurityContextEx.USER_GUID;
                cmd.Parameters.Add("@ID_INVOICE_GLOBAL", SqlDbType.UniqueIdentifier).Value = invoiceId;
                cmd.Parameters.Add("@KIZ_CANCEL_REASON", SqlDbType.NVarChar).Value = reason;
                cmd.Parameters.Add(outId);
                cmd.Parameters.Add(messageOut);

                cmd.CommandType = CommandType.StoredProcedure;

                con.Open();
                cmd.ExecuteNonQuery();
                message = messageOut.Value != null && messageOut.Value != DBNull.Value ? messageOut.Value.ToString() : null;
                return outId.Value != DBNull.Value ? outId.Value.GetGuid() : Guid.Empty;
            }
        }

        /// <summary>
        /// Asks USP_KIZ_REPEAT_SEND to resend one marking code of one document item, passing the
        /// three ids as quoted literals.
        /// </summary>
        public void KizRepeatSend(Guid documentId, Guid documentItemId, Guid kizId)
        {
            bl.Execute(string.Format("EXEC USP_KIZ_REPEAT_SEND '{0}', '{1}', '{2}'",
                documentId, documentItemId, kizId));
        }

        /// <summary>
        /// Asks USP_KIZ_REPEAT_SEND_ALL to resend for the whole document.
        /// </summary>
        public void KizRepeatSendAll(Guid documentId)
        {
            bl.Execute(string.Format("EXEC USP_KIZ_REPEAT_SEND_ALL '{0}'", documentId));
        }

        /// <summary>
        /// Returns goods id, lot id, item id and user id for each invoice item that has a lot. An
        /// item with several lots or users yields several rows, and the method returns null, not an
        /// empty list, when no row matches.
        /// </summary>
        public List<Tuple<long, Guid, Guid, Guid>> GetGoodsLots(Guid idInvoiceGlobal)
        {
            using (var conn = new SqlConnection(bl.ConnectionString))
            {
                const string query = @"SELECT 
                            [Item1] = II.ID_GOODS,
                            [Item2] = L.ID_LOT_GLOBAL,
                            [Item3] = II.ID_INVOICE_ITEM_GLOBAL,
                            [Item4] = IIU.ID_USER
                            FROM INVOICE_ITEM II
                            INNER JOIN LOT L ON L.ID_DOCUMENT = II.ID_INVOICE_GLOBAL AND L.ID_DOCUMENT_ITEM = II.ID_INVOICE_ITEM_GLOBAL
                            LEFT JOIN INVOICE_ITEM_2_USER IIU ON IIU.ID_INVOICE_ITEM_GLOBAL = II.ID_INVOICE_ITEM_GLOBAL
                            WHERE II.ID_INVOICE_GLOBAL = @IdInvoiceGlobal";

                using (new SqlCommand(query, conn))
                {
                    conn.Open();
                    // The inner join on LOT leaves out items without a lot, and the left join
                    // keeps items that have no linked user.
                    var result = conn.Query<Tuple<long, Guid, Guid, Guid>>(query, new { IdInvoiceGlobal = idInvoiceGlobal });
                    if (result.Any())
                    {
                        return result.ToList();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// For each item with a lot row, fills one parameter object with store, goods, lot, prices
        /// and markup. It saves the object when no sample exists yet for the store and goods, when
        /// the retail price differs from the stored sample, or when the supplier price percent
        /// falls outside the pricing model's range.
        /// </summary>
        public void SaveSampleParameters(INVOICE invoice)
        {
            var blSampleParameters = new PRICING_MODEL_SAMPLE_PARAMETERS_BL(bl.ConnectionString);
            // One object is reused and overwritten for each item before it may be saved.
            var sampleParameter = new PRICING_MODEL_SAMPLE_PARAMETERS();

            var goodsLots = GetGoodsLots(invoice.ID_INVOICE_GLOBAL) ?? new List<Tuple<long, Guid, Guid, Guid>>();
            var allSampleParameters = blSampleParameters.LoadSampleParameters(invoice.ID_INVOICE_GLOBAL);

            foreach (var item in invoice.Items)
            {
                // Existing samples are matched only by the invoice's store and the item's goods,
                // so items with the same goods compare against the same sample.
                var invoiceSampleParameters = allSampleParameters.Find(sp => sp.ID_STORE == invoice.ID_STORE
                                                                             && sp.ID_GOODS == item.ID_GOODS);
                sampleParameter.ID_STORE = invoice.ID_STORE;
                sampleParameter.ID_GOODS = item.ID_GOODS;
                // goodsLots is empty when the invoice has no lots, so no item matches.
                var currGoods = goodsLots.Where(x => x.Item1 == item.ID_GOODS && x.Item3 == item.ID_INVOICE_ITEM_GLOBAL);
                if (currGoods != null && currGoods.Any())
                {
                    // When an item has several lot rows, only the first one is used.
                    var currGoodsObj = currGoods.First();
                    sampleParameter.ID_LOT_GLOBAL = currGoodsObj.Item2;

                    sampleParameter.PRICE_SAL = item.RETAIL_PRICE;
                    sampleParameter.PRICE_SUP_VAT = item.SUPPLIER_PRICE_VAT;

                    sampleParameter.ADPRICE_PERCENT = item.RETAIL_ADPRICE_PER_UNIT;
                    // The markup factor comes from the percent: 25 gives 25 / 100 + 1 = 1.25.
                    sampleParameter.MARKUP = item.RETAIL_ADPRICE_PER_UNIT / 100 + 1;

                    // A manual edit is flagged only when a stored sample exists, its price differs
                    // from the item's retail price, and the lot row names a user.
                    var priceChanged = invoiceSampleParameters != null
                                       && invoiceSampleParameters.PRICE_SAL != item.RETAIL_PRICE;
                    var hasUser = currGoodsObj.Item4 != Guid.Empty;
                    sampleParameter.MANUAL_EDIT_PRICE = priceChanged && hasUser;
                    if (hasUser)
                        sampleParameter.ID_USER = currGoodsObj.Item4;

                    var supplierPercent = new InvoiceItemCalculatorEx(0L, null).GetPercentPriceSup(invoice.ID_STORE, item.ID_GOODS, item.SUPPLIER_PRICE_VAT);
                    // In range means the percent lies within [-FROM, TO]. For example, with FROM
                    // 10 and TO 15, a percent of -12 is out of range and 5 is in range.
                    var outOfRange = !(supplierPercent >= (-invoice.PricingModel.LAST_PRICE_SUP_RANGE_FROM)
                                       && supplierPercent <= invoice.PricingModel.LAST_PRICE_SUP_RANGE_TO);
                    if (invoiceSampleParameters == null || priceChanged || outOfRange)
                        blSampleParameters.SaveSampleParameters(sampleParameter);
                }
            }
        }

        /// <summary>
        /// Links every given item to the current user by sending one &lt;ITEM_USER&gt; per item in
        /// a single XML parameter. An empty sequence sends only the empty &lt;XML&gt; root.
        /// </summary>
        public void SaveInvoiceItem2User(IEnumerable<INVOICE_ITEM> items)
        {
            var doc = new XmlDocument();
            doc.AddNode("XML", (string)null);

            foreach (var item in items)
            {
                var currItemUserNode = doc.DocumentElement.AddNode("ITEM_USER");
               
                currItemUserNode.AddNode("ID_INVOICE_ITEM_GLOBAL", item.ID_INVOICE_ITEM_GLOBAL);
                currItemUserNode.AddNode("ID_USER", SecurityContextEx.Context.User.Id_user_global);
            }
            using (var conn = new SqlConnection(bl.ConnectionString))
            using(var command = new SqlCommand("USP_INVOICE_ITEM_2_USER_SAVE", conn))
            {
                try
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add(new SqlParameter("@XML_DATA", doc.InnerXml));
                    conn.Open();
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The connection is closed before the exception is passed on to the caller.
                    conn.Close();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Возвращает список уникальных айдишников продукта по входящим наименованию и производителю
        /// </summary>
        /// <param name="g"> Наименование </param>
        /// <param name="m"> Производитель </param>
        /// <returns></returns>
        public List<long> GetGoodsLike(string g, string m)
        {
            XmlDocument goodsNamesDocument;
            XmlDocument manufNamesDocument;
            // Both names are upper-cased before transliteration, so the procedure gets the
            // upper-case originals and their variants. A null g or m throws here.
            CreateSingleGoodsXmlDocuments(g.ToUpper(), m.ToUpper(), out goodsNamesDocument, out manufNamesDocument);

            using (var connection = new SqlConnection(bl.ConnectionString))
            using (var command = new SqlCommand("USP_INVOICE_GET_GOODS_LIKE", connection))
            {
                command.Parameters.Add(new SqlParameter("@goodsNames", SqlDbType.NText)).Value =
                    goodsNamesDocument.OuterXml;

                command.Parameters.Add(new SqlParameter("@manufacturerNames", SqlDbType.NText)).Value =
                    manufNamesDocument.OuterXml;

                command.CommandType = CommandType.StoredProcedure;
                var results = new List<long>();
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        results.Add(reader.GetInt64(0)); 
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Возвращает список списков уникальных айдишников продуктов по входящему списку пар наименование - производитель
        /// </summary>
        /// <param name="assortingGoods"> Список пар наименование - производитель </param>
        /// <returns></returns>
        public List<List<long>> GetGoodsLike(List<KeyValuePair<string, string>> assortingGoods)
        {
            XmlDocument goodsNamesDocument;
            XmlDocument manufNamesDocument;
            // Row ids in both documents are the pair positions in assortingGoods, which is how the
            // answer rows are mapped back below.
            CreateMultipleGoodsXmlDocuments(assortingGoods, out goodsNamesDocument, out manufNamesDocument);
            using (var connection = new SqlConnection(bl.ConnectionString))
            using (var command = new SqlCommand("USP_INVOICE_GET_GOODS_LIKE", connection))
            {
                command.Parameters.Add(new SqlParameter("@goodsNames", SqlDbType.NText)).Value =
                    goodsNamesDocument.OuterXml;

                command.Parameters.Add(new SqlParameter("@manufacturerNames", SqlDbType.NText)).Value =
                    manufNamesDocument.OuterXml;
                command.CommandType = CommandType.StoredProcedure;
                var results = new List<List<long>>();
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // Rows are read as request index in column 0 and goods id in column 1. A false
                    // readNext means the current row was already read but belongs to a later
                    // index, so the next pass reuses it instead of reading again.
                    var readNext = true;
                    // The result always holds exactly one list per pair, and once the reader is
                    // exhausted every later index gets an empty list.
                    for (var i = 0; i < assortingGoods.Count; i++)
                    {
                        var valueslist = new List<long>();
                        results.Add(valueslist);
                        while (true)
                        {
                            if (readNext && reader.Read() == false)
                            {
                                break;
                            }
                            // Example: rows (0,5),(0,7),(2,9) for three pairs give [5,7], [], [9].
                            // At i=1 the held row with index 2 ends the loop at once and is kept
                            // for i=2.
                            if (i != reader.GetInt64(0))
                            {
                                readNext = false;
                                break;
                            }
                            readNext = true;
                            valueslist.Add(reader.GetInt64(1));
                        }
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Делает документы xml из переданного наименования и производителя для запроса информации о наличии такого продукта
        /// </summary>
        /// <param name="goodsName"> Наименование </param>
        /// <param name="manufacturerName"> Производитель </param>
        /// <param name="xmlGoodsNames"> Документ наименований </param>
        /// <param name="xmlManufacturerNames"> Документ производителей </param>
        private void CreateSingleGoodsXmlDocuments(string goodsName, string manufacturerName, out XmlDocument xmlGoodsNames, out XmlDocument xmlManufacturerNames)
        {
            // Each name list is its transliteration variants followed by the name itself, and all
            // rows use id 0.
            var goodsNameTranslit = TranslitHelper.GetTranslit(goodsName);
            goodsNameTranslit.Add(goodsName);
            xmlGoodsNames = NamesToXmlDocument(0, goodsNameTranslit);
            var manufNameTranslit = TranslitHelper.GetTranslit(manufacturerName);
            manufNameTranslit.Add(manufacturerName);
            xmlManufacturerNames = NamesToXmlDocument(0, manufNameTranslit);
        }

        /// <summary>
        /// Создаются документы для запроса информации по id и списку наименований и производителей. По списку пар наименование - производитель
        /// </summary>
        /// <param name="assortingGoods"> Список пар наименование - производитель </param>
        /// <param name="goodsNamesDocument"> Документ наименований </param>
        /// <param name="manufNamesDocument"> Документ производителей </param>
        private void CreateMultipleGoodsXmlDocuments(List<KeyValuePair<string, string>> assortingGoods, out XmlDocument goodsNamesDocument, out XmlDocument manufNamesDocument)
        {
            goodsNamesDocument = new XmlDocument();
            var goodsNamesRootNode = goodsNamesDocument.CreateNode(XmlNodeType.Element, "values", string.Empty);

            manufNamesDocument = new XmlDocument();
            var manufNamesRootNode = manufNamesDocument.CreateNode(XmlNodeType.Element, "values", string.Empty);

            // The loop index becomes the row id in both documents, which lets the caller group the
            // answer rows by pair position.
            for (var i = 0; i < assortingGoods.Count; i++)
            {
                var goodsName = assortingGoods[i].Key.ToUpper();
                var manufactName = assortingGoods[i].Value.ToUpper();
                var goodsNameTranslit = TranslitHelper.GetTranslit(goodsName);
                goodsNameTranslit.Add(goodsName);
                var manufNameTranslit = TranslitHelper.GetTranslit(manufactName);
                manufNameTranslit.Add(manufactName);
                NamesToXml(i, goodsNameTranslit, goodsNamesDocument, goodsNamesRootNode);
                NamesToXml(i, manufNameTranslit, manufNamesDocument, manufNamesRootNode);
            }
            // The roots are attached only after all rows are added. An empty pair list gives an
            // empty <values> root.
            goodsNamesDocument.AppendChild(goodsNamesRootNode);
            manufNamesDocument.AppendChild(manufNamesRootNode);
        }

        /// <summary>
        /// Создает из id-ника и списка наименований документ
        /// </summary>
        /// <param name="id"> id наименований </param>
        /// <param name="strings"> Имена </param>
        /// <returns></returns>
        private XmlDocument NamesToXmlDocument(long id, List<string> strings)
        {
            // Wraps NamesToXml in a fresh document whose root is a <values> element.
            var doc = new XmlDocument();
            var rootNode = doc.CreateNode(XmlNodeType.Element, "values", string.Empty);
            NamesToXml(id, strings, doc, rootNode);
            doc.AppendChild(rootNode);
            return doc;
        }

        /// <summary>
        /// Добавление наименований в документ
        /// </summary>
        /// <param name="id"> id наименования </param>
        /// <param name="strings"> Имена </param>
        /// <param name="xmlDocument"> Документ, в который записывается получившийся кусочек xml</param>
        /// <param name="listNode"> Нода с валуйсами <values></param>
        private void NamesToXml(long id, List<string> strings, XmlDocument xmlDocument, XmlNode listNode)
        {
            // Appends one <row> with <id> and <value> per string, all rows sharing the same id.
            // Example: id 3 with "A" and "B" gives two rows with id 3 and values A and B.
            foreach (var goodsName in strings)
            {
                var rowNode = xmlDocument.CreateNode(XmlNodeType.Element, "row", string.Empty);
                var idNode = xmlDocument.CreateNode(XmlNodeType.Element, "id", string.Empty);
                idNode.InnerText = id.ToString();
                var valueNode = xmlDocument.CreateNode(XmlNodeType.Element, "value", string.Empty);
                valueNode.InnerText = goodsName;

                rowNode.AppendChild(idNode);
                rowNode.AppendChild(valueNode);

                listNode.AppendChild(rowNode);
            }
        }

        /// <summary>
        /// Загрузка информации о ШК и о номенклатурах
        /// </summary>
        /// <param name="invoiceItemsGoods"></param>
        public void ImportUpdateGoodsInformation(List<ImportGoods> invoiceItemsGoods)
        {
            // Updates the goods records first and then the barcodes, in that order.
            UpdateGoodsInformation(invoiceItemsGoods);
            UpdateBarCodes(invoiceItemsGoods);
        }

        /// <summary>
        /// Saves the imported invoice and marks the file Completed with the invoice's ID_INVOICE.
        /// On any failure it marks the file as Error and rethrows the original exception.
        /// </summary>
        public void ImportInvoice(INVOICE invoice, List<INVOICE_ITEM> invoiceItems, string fileName, string docNumb,
            DateTime? dateImport)
        {
            try
            {
                ImportInvoiceInternal(invoice, invoiceItems);
                UpdateFileStatus(fileName, docNumb, dateImport, InvoiceImportStatus.EStatus.Completed, invoice.ID_INVOICE);
            }
            catch
            {
                // If this status update throws, its exception replaces the original one.
                UpdateFileStatus(fileName, docNumb, dateImport, InvoiceImportStatus.EStatus.Error);
                throw;
            }
        }

        private void UpdateFileStatus(string fileName, string docNumb,
            DateTime? dateImport, InvoiceImportStatus.EStatus eStatus, long idInvoice)
        {
            iis_bl.SetFileStatus(fileName, docNumb, dateImport, eStatus, idInvoice);
        }

        private void UpdateFileStatus(string fileName, string docNumb,
            DateTime? dateImport, InvoiceImportStatus.EStatus eStatus)
        {
            iis_bl.SetFileStatus(fileName, docNumb, dateImport, eStatus);
        }

        private void ImportInvoiceInternal(INVOICE invoice,
            List<INVOICE_ITEM> invoiceItems)
        {
            // Sets folder 1, state SAVE and the current time as the document date, appends the
            // given items after any already in Items, and saves with change logging.
            invoice.ID_FOLDER = 1;
            invoice.DOCUMENT_STATE = "SAVE";
            invoice.DOCUMENT_DATE = DateTime.Now;

            foreach (var invoiceItem in invoiceItems)
                invoice.Items.Add(invoiceItem);

            Save(invoice, null);
        }

        /// <summary>
        /// Reads the own-contractor id once through fn_const_contractor_self and caches it on this
        /// instance. A zero result is not kept, so it is queried again on the next read.
        /// </summary>
        public long ContractorSelf
        {
            get
            {
                if (_contractorSelf == 0)
                    _contractorSelf =
                        (CustomDataService.ExecText("select dbo.fn_const_contractor_self()").AsScalar()).GetLong();
                return _contractorSelf;
            }
        }

        /// <summary>
        /// For each imported goods, inserts every barcode whose trimmed code is non-empty and which
        /// Find does not return for its goods and code, stamping it with the own-contractor id.
        /// Existing barcodes are left unchanged.
        /// </summary>
        private void UpdateBarCodes(List<ImportGoods> invoiceItemsGoods)
        {
            var blBarCode =
                (BAR_CODE_BL)BLProvider.Instance.GetBL(typeof(BAR_CODE_BL));

            foreach (var importGoodse in invoiceItemsGoods)
            {
                if (importGoodse.Goods.BARCODELIST != null)
                {
                    foreach (BAR_CODE barCode in importGoodse.Goods.BARCODELIST)
                    {
                        if (barCode.CODE != null && !string.IsNullOrEmpty(barCode.CODE.Trim()))
                        {
                            var bc = blBarCode.Find(barCode.ID_GOODS, barCode.CODE);
                            if (bc == null)
                            {
                                barCode.ID_CONTRACTOR = ContractorSelf;
                                blBarCode.Insert(barCode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For goods allowed to update, reloads the stored goods, copies in the register price and
        /// the important flag when they differ, and saves once only if something changed.
        /// </summary>
        private void UpdateGoodsInformation(List<ImportGoods> invoiceItemsGoods)
        {
            var blGoods =
                (GOODS_BL)BLProvider.Instance.GetBL(typeof(GOODS_BL));

            foreach (var importGoodse in invoiceItemsGoods)
            {
                bool isChanges = false;
                if (importGoodse.AllowUpdate)
                {
                    var goods = (GOODS)blGoods.Load(importGoodse.Goods.ID_GOODS);
                    // The register price is taken only when it is positive and the imported goods
                    // has IMPORTANT = 1. Example: imported 120 with important 1 over a stored 100
                    // gives 120, while an imported price of 0 keeps 100.
                    if (importGoodse.Goods.REGISTER_PRICE != goods.REGISTER_PRICE && importGoodse.Goods.REGISTER_PRICE > 0
                        && importGoodse.Goods.IMPORTANT == 1)
                    {
                        isChanges = true;
                        goods.REGISTER_PRICE = importGoodse.Goods.REGISTER_PRICE;
                    }
                    // The important flag is copied whenever it differs, and this check does not
                    // depend on the price check above.
                    if (importGoodse.Goods.IMPORTANT != goods.IMPORTANT)
                    {
                        isChanges = true;
                        goods.IMPORTANT = importGoodse.Goods.IMPORTANT;
                    }
                    if (isChanges)
                        blGoods.UpdateImported(goods);
                }
            }
        }
    }
}
