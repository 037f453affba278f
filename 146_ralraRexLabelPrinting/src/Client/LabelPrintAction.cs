/*
 * Loads the lots behind the selected grid items and shows them in a LabelPrintForm with quantities
 * and special prices filled in. Execute gets the lots from the subclass's GetLots, sets each
 * quantity to 1 when printKiz is on, prepares the price calculator and cache, and subscribes to
 * the form's item-fill and extended-filter events. It then initialises the form with the lots,
 * narrowed by a stored procedure when the form holds extended filter values. When the form fills a
 * row, FindItem matches it to a lot and FillItem copies the quantity and prices.
 * DocumentPrintAction subclasses fetch lots by sending document ids as XML to a named stored
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using System.Drawing.Printing;

using Dapper;
using ralraRex.MetaData.Core;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.SyteTor.BusinessObject;

namespace ralraRex.LabelPrinting.Client
{
	public abstract class LabelPrintAction : IPluginGridActionPrint, IPluginGridAction
    {
        /// <summary>
        /// Created anew in each Execute; FillItem uses it unconditionally, so the form's handlers
        /// must not run before Execute has set it.
        /// </summary>
        private LabelPrintSpecPriceCalculator _specPriceCalculator;
        private readonly SyteTorLotPriceCache _rplLotPriceCache = new SyteTorLotPriceCache(); 

        /// <summary>
        /// Holds the full list from the last GetLots call; filtering builds new lists and never
        /// replaces it, so each extended-filter change starts from all lots.
        /// </summary>
        protected List<LABEL_PRINT_LOT> lots = new List<LABEL_PRINT_LOT>();

        private bool printKiz;
        
        #region IPluginGridActionPrint Members

        public abstract List<LABEL_PRINT_LOT> GetLots(IEnumerable<DataRowItem> items);

        private void ExtendedFilterChanged(object sender, EventArgs e)
        {
            var lpForm = sender as LabelPrintForm;
            if (lpForm == null)
            {
                return;
            }
            // Filtering starts from the full lots list every time, so when the form has no filter
            // values the form gets all lots again.
            var filtedLots = lpForm.HasExtendedFilterValues ? GetFilteredLots(lpForm.GetExtendedFilterValue(), lots) : lots;
            lpForm.Init(filtedLots, printKiz);
        }

        protected virtual void CustomizeForm(LabelPrintForm form)
        { }

        /// <summary>
        /// перед добавлением строки в LabelPrintForm назначаем ей лот из списка lots
        /// </summary>
        protected virtual void OnLabelPrintItemFill(object sender, LabelPrintItemFillEventArgs e)
        {
            var lot = FindItem(e.Item);
            if (lot != null)
            {
                FillItem(e.Item, lot);
            }
        }

        /// <summary>
        /// Returns the first lot with the item's ID_LOT_GLOBAL, or null, in which case
        /// OnLabelPrintItemFill leaves the item unchanged.
        /// </summary>
        protected virtual LABEL_PRINT_LOT FindItem(LABEL_PRINT_ITEM item)
        {
            return lots.Find(lot => lot.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL);
        }

        protected virtual void FillItem(LABEL_PRINT_ITEM item, LABEL_PRINT_LOT lot)
        {
            if (item == null || lot == null)
            {
                return;
            }
            item.QUANTITY = lot.QUANTITY;
            // Labels are rounded up: a quantity of 10 with a conversion factor of 3 gives 10/3 ≈
            // 3.33, so 4 labels; the factor must be nonzero for the decimal division.
            item.LABEL_QUANTITY = (int)Math.Ceiling(item.QUANTITY / (decimal)item.SCALING_CONVERSIONFACTOR);
            // A positive IdSyteTor takes the price from the cache and clears any error text; zero
            // uses the calculator, which also supplies the error text; a negative id matches
            // neither branch and leaves both fields as they were.
            if (item.IdSyteTor > 0)
            {
                item.SPEC_PRICE = GetSyteTorPriceFromLot(lot.ID_LOT_GLOBAL, item.IdSyteTor);
                item.SPEC_PRICE_ERROR_TEXT = null;
            }
            if (item.IdSyteTor == 0)
            {
                decimal specPrice; string errorText;
                _specPriceCalculator.GetSprecPrice(lot.ID_LOT_GLOBAL, out specPrice, out errorText);
                item.SPEC_PRICE = specPrice;
                item.SPEC_PRICE_ERROR_TEXT = errorText;
            }
            // An IMPORTANT item keeps its own PRICE as the markup price; otherwise the calculator
            // derives the markup price from PRICE.
            item.SPEC_PRICE_MARK_UP = item.IMPORTANT ? item.PRICE : _specPriceCalculator.GetSpecPriceMarkUp(item.PRICE);
        }

        private decimal GetSyteTorPriceFromLot(Guid idLotGlobal, long idSyteTor)
        {
            return _rplLotPriceCache.GetPrice(idLotGlobal, idSyteTor);
        }

        /// <summary>
        /// Sends the filter XML and the candidate lots, written as LOT elements with an ID
        /// attribute under an XML root, to USP_GET_FILTERED_LOTS, then keeps the lots whose id is
        /// among the returned Guids, in their original order.
        /// </summary>
        private static List<LABEL_PRINT_LOT> GetFilteredLots(XmlNode filterDoc, List<LABEL_PRINT_LOT> lots)
        {
            var ds = new DataService_BL();
            using (IDbConnection con = new System.Data.SqlClient.SqlConnection(ds.ConnectionString))
            {
                var xmlDocSelectedLots = new System.Xml.XmlDocument();
                System.Xml.XmlNode xmlRootNode = xmlDocSelectedLots.CreateNode(XmlNodeType.Element, "XML", "");
                xmlDocSelectedLots.AppendChild(xmlRootNode);

                foreach (var lot in lots)
                {
                    var xmlNode = xmlDocSelectedLots.CreateNode(XmlNodeType.Element, "LOT", "");
                    var xmlAttrId = xmlDocSelectedLots.CreateAttribute("ID");
                    xmlAttrId.Value = lot.ID_LOT_GLOBAL.ToString();
                    if (xmlNode.Attributes != null) xmlNode.Attributes.Append(xmlAttrId);
                    xmlRootNode.AppendChild(xmlNode);
                }

				var dpc = new Dapper.DynamicParameters();
				dpc.Add("@xmlparam", filterDoc.InnerXml);
				dpc.Add("@selected_lots", xmlDocSelectedLots.InnerXml);

				con.Open();
                var allFilteredLots = con.Query<Guid>("USP_GET_FILTERED_LOTS", dpc, commandType: CommandType.StoredProcedure).ToList();
                // Duplicate lots in the input are kept together when their id is returned; an
                // empty result gives an empty list.
                var filteredLots = lots.Where(x => allFilteredLots.Contains(x.ID_LOT_GLOBAL)).ToList();
                return filteredLots;
            }
        }

        public virtual void Execute(IGridController gridController, System.Data.DataRow row)
        {
            BasePluginGridActionPrint.Execute(this, gridController, String.Empty, true);
        }

        public virtual bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any();
        }

        public virtual void Execute(IGridController gridController, IEnumerable<DataRowItem> items, PrinterSettings ps)
        {
            Execute(gridController, items, ps, false);
        }

        public void Execute(IGridController gridController, IEnumerable<DataRowItem> items, PrinterSettings ps, bool printKiz)
        {
            // Stored for ExtendedFilterChanged, which re-initialises the form with the same
            // printKiz value.
            this.printKiz = printKiz;
            lots = GetLots(items);
            if (printKiz)
            {
                // In this mode each lot gets quantity 1, so FillItem later computes the label
                // count from 1 instead of the stock quantity.
                lots.AsParallel().ForAll(f => { f.QUANTITY = 1; });
            }

            // The calculator and the cache are prepared before the form exists, because FillItem,
            // reached through the LabelPrintItemFill handler subscribed below, uses both.
            _specPriceCalculator = new LabelPrintSpecPriceCalculator();
            _rplLotPriceCache.Reset(); 
            using (var lpForm = new LabelPrintForm())
            {
                lpForm.LabelPrintItemFill += OnLabelPrintItemFill;
                lpForm.ExtendedFilterChanged += ExtendedFilterChanged;
                // CustomizeForm runs after the handlers are attached and before the first filter
                // check and Init, so subclasses can adjust the form before lots reach it.
                CustomizeForm(lpForm);
                var filtedLots = lpForm.HasExtendedFilterValues
                    ? GetFilteredLots(lpForm.GetExtendedFilterValue(), lots)
                    : lots;
                lpForm.Init(filtedLots, printKiz);
                lpForm.ShowDialog();
            }
        }
        #endregion
    }

    public abstract class DocumentPrintAction : LabelPrintAction
    {
        protected abstract string ProcName { get; }
        protected abstract string DocumentNodeName { get; }

        public override List<LABEL_PRINT_LOT> GetLots(IEnumerable<DataRowItem> items)
        {
            var loader = new DataService_BL();
            var doc = new XmlDocument();
            XmlNode nodeXml = doc.AddNode("XML");
            foreach (DataRowItem item in items)
            {
                var node = nodeXml.AddNode(DocumentNodeName);
                node.AddNode("ID_GLOBAL", item.Guid);
            }
            using (var ds = new DataSet())
            {
                using (var con = new System.Data.SqlClient.SqlConnection(loader.ConnectionString))
                using (var a = new System.Data.SqlClient.SqlDataAdapter(ProcName, con))
                {

                    a.SelectCommand.Parameters.Add(new System.Data.SqlClient.SqlParameter("@XMLDATA", SqlDbType.NText)).Value = doc.InnerXml;
                    a.SelectCommand.CommandType = CommandType.StoredProcedure;
                    a.Fill(ds);
                }
                // Only the first result table is mapped; with no table the result is an empty
                // list.
                return ds.Tables.Count > 0 ? GetLabelPrintLot(ds.Tables[0]) : new List<LABEL_PRINT_LOT>();
            }
        }

        /// <summary>
        /// Maps rows to LABEL_PRINT_LOT through SqlLoader; subclasses override it to load a derived
        /// lot type.
        /// </summary>
        protected virtual List<LABEL_PRINT_LOT> GetLabelPrintLot(DataTable table)
        {
            var loader = new SqlLoader<LABEL_PRINT_LOT>();
            return loader.GetList(table);
        }
    }

    /// <summary>
    /// Each subclass below only pairs a stored procedure with the XML element name it takes for
    /// document ids.
    /// </summary>
    public class DisassemblingLabelPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_BY_DISASSEMBLING"; }
        }

        protected override string DocumentNodeName
        {
            get { return "DISASSEMBLING"; }
        }
    }

    public class InterfirmMovingPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_BY_INTERFIRM_MOVING"; }
        }

        protected override string DocumentNodeName
        {
            get { return "INTERFIRM_MOVING"; }
        }
    }

    public class InterfirmMovingAcceptanceActPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_BY_INTERFIRM_MOVING_ACCEPTANCE_ACT"; }
        }

        protected override string DocumentNodeName
        {
            get { return "INTERFIRM_MOVING_ACCEPTANCE_ACT"; }
        }
    }

    public class InventoryVedPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_BY_INVENTORY_VED"; }
        }

        protected override string DocumentNodeName
        {
            get { return "ID_INVENTORY_VED_GLOBAL"; }
        }
    }

    public class InvoiceLabelPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_BY_INVOICE"; }
        }

        protected override string DocumentNodeName
        {
            get { return "INVOICE"; }
        }
    }

    public class InvoiceLabelPrintActionKiz : InvoiceLabelPrintAction
    {
        /// <summary>
        /// Uses the same invoice lots, but always runs with printKiz set, so every lot's quantity
        /// becomes 1.
        /// </summary>
        public override void Execute(IGridController gridController, IEnumerable<DataRowItem> items, PrinterSettings ps)
        {
            Execute(gridController, items, ps, true);
        }
    }

    public class ImportRemainsLabelPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_IMPORT_REMAINS_GET_LOTS"; }
        }

        protected override string DocumentNodeName
        {
            get { return "ID_DOCUMENT"; }
        }
    }

    public class InvoiceOutLabelPrintAction : DocumentPrintAction
    {
        protected override string ProcName
        {
            get { return "USP_GET_LOTS_FROM_INVOICE_OUT"; }
        }

        protected override string DocumentNodeName
        {
            get { return "INVOICE_OUT"; }
        }

        /// <summary>
        /// Loads LABEL_PRINT_LOT_INVOICE_OUT rows and upcasts them, which FindItem and FillItem
        /// rely on when they cast every lot back.
        /// </summary>
        protected override List<LABEL_PRINT_LOT> GetLabelPrintLot(DataTable table)
        {
            var loader = new SqlLoader<LABEL_PRINT_LOT_INVOICE_OUT>();
            return loader.GetList(table).ConvertAll<LABEL_PRINT_LOT>(lp => lp);
        }

        protected override LABEL_PRINT_LOT FindItem(LABEL_PRINT_ITEM item)
        {
            // Skips lots marked Processed, so when several lots share one ID_LOT_GLOBAL the first
            // unprocessed one is chosen.
            var lot = lots.Find(lp =>
                    {
                        var lotInvoice = (LABEL_PRINT_LOT_INVOICE_OUT)lp;
                        return lotInvoice.ID_LOT_GLOBAL == item.ID_LOT_GLOBAL &&
                               !lotInvoice.Processed;
                    });
            return lot;
        }

        #region Overrides of LabelPrintAction

        protected override void FillItem(LABEL_PRINT_ITEM item, LABEL_PRINT_LOT lot)
        {
            // The base fill runs first, so its SPEC_PRICE_MARK_UP uses the item's PRICE as it was
            // before the assignment below.
            base.FillItem(item, lot);
            item.PRICE = ((LABEL_PRINT_LOT_INVOICE_OUT)lot).PRICE;
            item.DOC_NUM = ((LABEL_PRINT_LOT_INVOICE_OUT)lot).DOC_NUM;
            item.DOC_DATE = ((LABEL_PRINT_LOT_INVOICE_OUT)lot).DOC_DATE;
            item.BUYER_NAME = ((LABEL_PRINT_LOT_INVOICE_OUT)lot).BUYER_NAME;
        }
        #endregion
    }
}
