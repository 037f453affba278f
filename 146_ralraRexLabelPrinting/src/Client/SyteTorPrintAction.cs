/*
 * Prints labels for an item picked from the SYTETOR plugin view, for the store chosen in the
 * calling form's filter. Execute must run first: it stores the store id in storeId, which GetLots
 * later adds to the XML it sends to a stored procedure. The action is always enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;

using DevExpress.XtraReports.UI;

using ralraRex.CommonEx.StockFilter.New;
using ralraRex.LabelPrinting.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.CommonEx;
using DevExpress.XtraReports;
using ralraRex.LabelPrinting.Client.Drawers;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Windows.Forms;
using ralraRex.LabelPrinting.Client.Encoders;

namespace ralraRex.LabelPrinting.Client
{
    public class SyteTorPrintAction : LabelPrintAction
    {
        private long storeId;

        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            var form = gridController.PluginForm;
            // Without a plugin form or its components there is nothing to read the store from.
            if (form == null || form.ComponentList.Count <= 0) return;

            var stockFilterControl = form.ComponentList.Find(x => x.MetaComponent.Mnemocode == "FILTER");
            var uc = (UCStockFilter)stockFilterControl;
            // A store id of 0 means no store is selected, so the user is asked to pick one.
            if (uc.StoreId == 0)
            {
                MessageBox.Show("Выберите склад!");
                return;
            }

            storeId = uc.StoreId;

            var view = AppManager.GetPluginView("SYTETOR");
            var grid = view.Grid();
            view.SelectMode = ESelectMode.SingleSelect;
            // The view allows a single selection, and cancelling the dialog prints nothing.
            if (view.ShowDialog() != DialogResult.OK) return;
            var selectedItems = new List<DataRowItem>{new DataRowItem(grid,grid.SelectedRow())};

            // Passes the dialog's grid, not the calling grid, to the inherited Execute.
            Execute(grid, selectedItems, null);
        }

        public override List<BusinessObjects.LABEL_PRINT_LOT> GetLots(IEnumerable<DataRowItem> items)
        {
            XmlDocument doc = ObjectXmlSerializer.ToXml(items, "SYTETOR");
            // ID_STORE is appended under the document's first child, so the procedure receives the
            // store alongside the serialized items.
            XmlNode store = doc.CreateElement("ID_STORE");
            store.InnerText = storeId.ToString();
            var root = doc.FirstChild;
            root.AppendChild(store);
            
            return CustomDataService.ExecStoredProc("usp_get_lots_by_sytetor",
                                                    CustomDataService.CreateNullableSqlParameter("@XMLDATA",
                                                                                                 System.Data.SqlDbType.NText,
                                                                                                 doc.InnerXml))
                .AsCustomDataServiceReader<GenericCollectionDataLoader<BusinessObjects.LABEL_PRINT_LOT>>().Collection;
        }

        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
}
