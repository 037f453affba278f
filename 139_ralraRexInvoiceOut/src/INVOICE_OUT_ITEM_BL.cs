/*
 * Reads outgoing-invoice lines from SQL Server and prepares them for editing and pricing. Several
 * methods open their own connection from the data service's connection string and run either a
 * text query on the MV_INVOICE_OUT_ITEM view or a stored procedure. They then turn the first
 * result table into INVOICE_OUT_ITEM objects through the shared loader. LoadPricingItem uses
 * Dapper to read one lot's stored prices and adds retail figures computed from the line itself.
 * The only state is the loader and data service built in the constructor, shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Client.Core.TCD;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.InvoiceOut
{
    public class INVOICE_OUT_ITEM_BL : ServerComponent
    {
        /// <summary>
        /// Loader bound to the MV_INVOICE_OUT_ITEM view; it maps DataTables or its own query
        /// results into INVOICE_OUT_ITEM objects.
        /// </summary>
        private readonly SqlLoader<INVOICE_OUT_ITEM> _loader;
        /// <summary>
        /// Source of the connection string used by every method here that opens its own
        /// SqlConnection.
        /// </summary>
        private readonly DataService_BL _dataService;

        public INVOICE_OUT_ITEM_BL()
        {
            _dataService = new DataService_BL();
            // The loader receives the same data service, so its own reads and the hand-built
            // commands below target the same database.
            _loader = new SqlLoader<INVOICE_OUT_ITEM>("MV_INVOICE_OUT_ITEM", _dataService);
        }

        /// <summary>
        /// Get list of items
        /// </summary>
        /// <returns>List of items</returns>
        public List<INVOICE_OUT_ITEM> List()
        {
            // Returns the view's rows as the loader reads them; no invoice filter is applied here.
            return _loader.GetList();
        }

        /// <summary>
        /// Builds the pricing breakdown for one line: supplier and lot figures come from the LOT
        /// row, and retail figures are computed from the line's own sale price, VAT and quantity.
        /// </summary>
        public InvoiceOutPricingItem LoadPricingItem(INVOICE_OUT_ITEM item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Supplier price columns are stored with VAT included, so the net supplier price is
            // PRICE_SUP minus VAT_SUP. A lot without a scaling ratio gets 1/1, and so does a line
            // whose lot id matches no lot row (its lot figures stay zero).
            const string query =
                @"
select 
	VAT = l.VAT_SAL,
	REGISTER_PRICE = l.REGISTER_PRICE,
	PRODUCER_PRICE = l.PRICE_PROD,

	SUPPLIER_ADPRICE = l.ADPRICE_SUP,
	SUPPLIER_VAT = l.VAT_SUP,
	SUPPLIER_PRICE = l.PRICE_SUP - l.VAT_SUP,
	SUPPLIER_PRICE_VAT = l.PRICE_SUP,
	SUPPLIER_VAT_PER_UNIT = l.PRICE_PROD - l.PRICE_SUP - l.VAT_SUP,

	NUMERATOR = IsNull(r.NUMERATOR, 1),
	DENOMINATOR = IsNull(r.DENOMINATOR, 1),
	MAX_PRICE_SAL = l.MAX_PRICE_SAL

from dbo.LOT l 
	left join dbo.SCALING_RATIO r on r.ID_SCALING_RATIO = l.ID_SCALING_RATIO
where l.ID_LOT_GLOBAL = @idLogGlobal
";
            InvoiceOutPricingItem retVal;
            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                // SingleOrDefault gives null when no lot row matches, and the fallback then keeps
                // the 1/1 ratio while every other lot figure stays at its default; more than one
                // matching row makes SingleOrDefault throw.
                retVal = conn.Query<InvoiceOutPricingItem>(query, new { idLogGlobal = item.ID_LOT_GLOBAL }).SingleOrDefault()
                    ?? new InvoiceOutPricingItem { NUMERATOR = 1, DENOMINATOR = 1 };
            }

            // The retail fields are filled from the line after the query, so they never depend on
            // whether a lot row was found.
            retVal.QUANTITY = item.QUANTITY;
            retVal.RETAIL_ADPRICE = item.ADPRICE_SAL;
            retVal.RETAIL_VAT = item.PVAT_SAL;
            retVal.RETAIL_VAT_SUM = item.PVAT_SAL * item.QUANTITY;
            // PRICE_SAL includes VAT, so the net unit price subtracts PVAT_SAL: with PRICE_SAL
            // 120, PVAT_SAL 20 and QUANTITY 3, RETAIL_PRICE is 100, RETAIL_SUM 300, RETAIL_SUM_VAT
            // 360 and RETAIL_VAT_SUM 60.
            retVal.RETAIL_PRICE = item.PRICE_SAL - item.PVAT_SAL;
            retVal.RETAIL_PRICE_VAT = item.PRICE_SAL;
            retVal.RETAIL_SUM = (item.PRICE_SAL - item.PVAT_SAL) * item.QUANTITY;
            retVal.RETAIL_SUM_VAT = item.PRICE_SAL * item.QUANTITY;
            // Per-unit markup is net retail price minus the net supplier sum on the line, e.g. 100
            // − 80 = 20.
            retVal.RETAIL_ADPRICE_PER_UNIT = item.PRICE_SAL - item.PVAT_SAL - item.SUM_SUP_NO_VAT;
            // Supplier cost as a percentage of net retail price: 80 / 100 × 100 = 80. A line whose
            // PRICE_SAL equals PVAT_SAL gives a zero divisor here.
            retVal.FACT_ADPRICE = item.SUM_SUP_NO_VAT / (item.PRICE_SAL - item.PVAT_SAL) * 100;
            // These supplier totals read the per-unit values the query put into retVal, so they
            // must come after it; with no lot row they are zero.
            retVal.SUPPLIER_VAT_SUM = retVal.SUPPLIER_VAT * item.QUANTITY;
            retVal.SUPPLIER_SUM = retVal.SUPPLIER_PRICE * item.QUANTITY;
            retVal.SUPPLIER_SUM_VAT = retVal.SUPPLIER_PRICE_VAT * item.QUANTITY;

            return retVal;
        }

        /// <summary>
        /// Повернути колекцію елементів накладної розхідника
        /// </summary>
        /// <returns>Колекція елементів</returns>
        public List<INVOICE_OUT_ITEM> ListByInvoice(Guid id_invoice_out_global)
        {
            using (SqlConnection conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();

                // NOLOCK lets the read see rows from transactions that are not yet committed.
                using (SqlCommandEx comm = new SqlCommandEx("SELECT * FROM MV_INVOICE_OUT_ITEM(NOLOCK) WHERE ID_INVOICE_OUT_GLOBAL = @ID_INVOICE_OUT_GLOBAL", conn))
                {
                    comm.AddParameterIn("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier, id_invoice_out_global);
                    comm.CommandType = CommandType.Text;
                    SqlDataAdapter da = new SqlDataAdapter(comm.SqlCommand);
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    // Only the first result table is mapped.
                    return _loader.GetList(ds.Tables[0]);
                }
            }
        }

        /// <summary>
        /// Fetches candidate lines for an invoice from a base document through
        /// USP_INVOICE_OUT_LIST_BY_DOCBASE. An empty document Guid, or a store or contractor id of
        /// zero or less, is sent as DBNull rather than as a value.
        /// </summary>
        public List<INVOICE_OUT_ITEM> ListByDocBase(Guid id_invoice_out_global, Guid doc, Int64 id_store, Int64 id_contractor)
        {
            using (SqlConnection conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();

                using (SqlCommandEx comm = new SqlCommandEx("USP_INVOICE_OUT_LIST_BY_DOCBASE", conn))
                {

                    comm.Parameters.Add(new SqlParameter("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = id_invoice_out_global;
                    var paramDoc = (object)DBNull.Value;
                    if (doc != Guid.Empty)
                        paramDoc = doc;
                    comm.Parameters.Add(new SqlParameter("@ID_DOCUMENT_GLOBAL", SqlDbType.UniqueIdentifier)).Value = paramDoc;

                    var paramStore = (object)DBNull.Value;
                    if (id_store > 0)
                        paramStore = id_store;
                    comm.Parameters.Add(new SqlParameter("@ID_STORE", SqlDbType.BigInt)).Value = paramStore;

                    var paramContractor = (object)DBNull.Value;
                    if (id_contractor > 0)
                        paramContractor = id_contractor;
                    comm.Parameters.Add(new SqlParameter("@ID_CONTRACTOR_TO", SqlDbType.BigInt)).Value = paramContractor;

                    SqlDataAdapter da = new SqlDataAdapter(comm.SqlCommand);

                    // CommandType is set before Fill, which is when the command actually runs.
                    comm.CommandType = CommandType.StoredProcedure;
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    List<INVOICE_OUT_ITEM> retVal = _loader.GetList(ds.Tables[0]);
                    // Every returned row is stamped with the target invoice id, whatever invoice
                    // the procedure's rows came from.
                    retVal.ForEach(item =>
                        {
                            item.ID_INVOICE_OUT_GLOBAL = id_invoice_out_global;
                        });
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Builds an &lt;XML&gt; root holding one ID_DOCUMENT node per Guid, in list order,
        /// followed by a single ID_STORE node; an empty list yields only the store node.
        /// </summary>
        private XmlDocument GetDocumentsXml(List<Guid> docs, Int64 id_store)
        {
            XmlDocument retVal = new XmlDocument();
            XmlNode root = retVal.AddNode("XML");
            foreach (var item in docs)
            {
                root.AddNode("ID_DOCUMENT", item);
            }
            root.AddNode("ID_STORE", id_store);
            return retVal;
        }

        /// <summary>
        /// Loads one line by its numeric id through the loader.
        /// </summary>
        public INVOICE_OUT_ITEM Load(Int64 itemId)
        {
            return _loader.LoadById(itemId);
        }

        /// <summary>
        /// Overwrites the given line in place with the values USP_INVOICE_OUT_ITEM_GET_LOT_VALUES
        /// returns for its lot. If the procedure returns no rows, the line is left unchanged.
        /// </summary>
        public void GetLotValues(INVOICE_OUT_ITEM invoice_out_item)
        {
            using (SqlConnection conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();

                using (SqlCommandEx comm = new SqlCommandEx
                    ("USP_INVOICE_OUT_ITEM_GET_LOT_VALUES", conn))
                {
                    comm.AddParameterIn("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, invoice_out_item.ID_LOT_GLOBAL);
                    comm.CommandType = CommandType.StoredProcedure;
                    SqlDataAdapter da = new SqlDataAdapter(comm.SqlCommand);

                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    List<INVOICE_OUT_ITEM> list = _loader.GetList(ds.Tables[0]);
                    if (list.Count == 0)
                    {
                        return;
                    }
                    // The caller's quantity is put on the fetched row first, so CopyTo carries it
                    // back and the line keeps its own quantity rather than the procedure's.
                    list[0].QUANTITY = invoice_out_item.QUANTITY;
                    list[0].CopyTo(invoice_out_item);
                }
            }
        }

        /// <summary>
        /// Повернути оригінальний елемент накладної розх.
        /// </summary>
        /// <returns>Оригінальний елемент</returns>
        public INVOICE_OUT_ITEM GetOriginal(INVOICE_OUT_ITEM item)
        {
            if (item.ID_LOT_GLOBAL == Guid.Empty)
            {
                throw new Exception("Позиция расходного документа не привязана к партии.");
            }

            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();

                using (SqlCommandEx comm = new SqlCommandEx("USP_INVOICE_OUT_ITEM_GET_LOT_VALUES", conn))
                {
                    comm.AddParameterIn("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_LOT_GLOBAL);
                    comm.CommandType = CommandType.StoredProcedure;
                    new SqlDataAdapter(comm.SqlCommand).Fill(ds);
                }
            }
            if (ds.Tables.Count > 0)
            {
                List<INVOICE_OUT_ITEM> list = _loader.GetList(ds.Tables[0]);
                if (list.Count > 0)
                {
                    return list[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Asks USP_INVOICE_OUT_ITEM_GET_REMAINS_BY_TCD_DATA for stock remains matching TCD lot
        /// data. Each entry is serialized under its own ITEM node, so an empty list sends an
        /// &lt;XML&gt; root with no items.
        /// </summary>
        public List<INVOICE_OUT_ITEM> RemainsByStoreAndTCDData(Guid docGuid, Int64 storeId, Guid idStorePlace, List<TCD_LOT_DATA> tcdDataList)
        {
            var doc = new XmlDocument();
            var itemsNode = doc.AddNode("XML");
            foreach (TCD_LOT_DATA item in tcdDataList)
            {
                var itemNode = itemsNode.AddNode("ITEM");
                item.ToXml(itemNode);
            }

            using (var conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();
                using (var comm = new SqlCommand("USP_INVOICE_OUT_ITEM_GET_REMAINS_BY_TCD_DATA", conn))
                {
                    comm.Parameters.Add("@XMLDATA", SqlDbType.NText).Value = doc.InnerXml;
                    comm.Parameters.Add("@ID_STORE", SqlDbType.BigInt).Value = storeId;
                    comm.Parameters.Add("@ID_INVOICE_OUT_GLOBAL", SqlDbType.UniqueIdentifier).Value = docGuid;

                    // The store-place parameter is added only for a non-empty Guid; otherwise it
                    // is left out of the call entirely.
                    if (idStorePlace != Guid.Empty)
                    {
                        comm.Parameters.Add("@ID_STORE_PLACE", SqlDbType.UniqueIdentifier).Value = idStorePlace;
                    }

                    comm.CommandType = CommandType.StoredProcedure;
                    var dtData = new DataTable();
                    new SqlDataAdapter(comm).Fill(dtData);
                    return _loader.GetList(dtData);
                }
            }
        }

        /// <summary>
        /// Получить резерв на элемент
        /// </summary>
        /// <param name="idDocGlobal"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public decimal GetReservedInfo(Guid idDocGlobal, INVOICE_OUT_ITEM item)
        {
            if (item.ID_DOCUMENT_RESERVED == Guid.Empty)
            {
                return 0;
            }

            var obj = CustomDataService.ExecStoredProc("USP_RESERVE_MOVEMENT_REMAINS",
                               CustomDataService.CreateSqlParameter("@ID_DOC_GLOBAL", System.Data.SqlDbType.UniqueIdentifier,
                                                                    idDocGlobal),
                               CustomDataService.CreateSqlParameter("@ID_LOT", System.Data.SqlDbType.BigInt, item.ID_LOT),
                               CustomDataService.CreateSqlParameter("@ID_DOCUMENT_RESERVED", System.Data.SqlDbType.UniqueIdentifier,
                                                                    item.ID_DOCUMENT_RESERVED)).AsScalar();
            return ralraRex.MetaData.Core.Utils.GetDecimal(obj);
        }

        /// <summary>
        /// Возвращает цену по договору
        /// </summary>
        /// <param name="item"></param>
        /// <param name="id_contracts_global"></param>
        /// <returns></returns>
        public decimal GetItemContractsPrice(INVOICE_OUT_ITEM item, Guid id_contracts_global)
        {
            using (SqlConnection conn = new SqlConnection(_dataService.ConnectionString))
            {
                conn.Open();

                using(SqlCommandEx comm = new SqlCommandEx("USP_CONTRACTS_LOT_PRICE", conn))
                {
                    comm.AddParameterIn("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, item.ID_LOT_GLOBAL);
                    comm.AddParameterIn("@ID_CONTRACTS_GLOBAL", SqlDbType.UniqueIdentifier, id_contracts_global);
                    comm.CommandType = CommandType.StoredProcedure;
                    var obj = comm.ExecuteScalar();
                    // ExecuteScalar gives null when the procedure returns no rows, and that case
                    // yields 0.
                    return obj == null ? 0 : (decimal)obj;
                }
            }
        }
    }

    /// <summary>
    /// Вспомогательный класс для доступа к хранимой процедуре USP_RESERVE_MOVEMENT_REMAINS
    /// </summary>
    internal class RESERVE_REMAINS
    {
        /// <summary>
        /// Остаток резерва по партии;
        /// </summary>
        public decimal REMAINS_RESERVE { get; set; }
        
        /// <summary>
        /// резерв установленный с этой накладной;
        /// </summary>
        public decimal DOCUMENT_RESERVE { get; set; }
    }
}
