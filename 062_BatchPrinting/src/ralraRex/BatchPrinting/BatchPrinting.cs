/*
 * Opens a batch-printing form for the rows selected in a grid, and the action is enabled only
 * while at least one row is selected. Execute picks the controller by the plugin's mnemocode:
 * route rounds get TypalRouteRoundController, and every other plugin gets the base
 * BatchPrintingController. The subclass prints through the INVOICE_OUT plugin. It swaps the
 * selected route rounds for the outgoing invoices that a stored procedure returns, mapping each
 * invoice into a DataRowItem.
 */
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using ralraRex.Common;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.ExternReport.Printing;

namespace ralraRex.BatchPrinting
{
    /// <summary>
    /// Некоторые дефолтные реализации. <see cref="ralraRex.MetaData.ExternReport.Printing.BatchPrintingController"/>
    /// </summary>
    public class BatchPrinting  : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            BatchPrintingController pc = null;
            switch(gridController.PluginForm.MetaPlugin.Mnemocode)
            {
                case "TYPAL_ROUTE_ROUND":
                    pc = new TypalRouteRoundController(gridController);
                    break;
                default:
                    pc = new BatchPrintingController(gridController);
                    break;
            }
            pc.ShowForm();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Count > 0;
        }
    }

    /// <summary>
    /// Пакетная печать по обходным листам
    /// <see cref="ralraRex.MetaData.ExternReport.Printing.BatchPrintingController"/>
    /// </summary>
    public class TypalRouteRoundController : BatchPrintingController
    {
        public override string ReportsPluginMnemocode
        {
            get { return "INVOICE_OUT"; }
        }

        public override string PluginName
        {
            get { return "Расходные накладные"; }
        }

        public TypalRouteRoundController(IGridController grid) : base(grid)
        {
        }

        /// <summary>
        /// Переопределенный метод смотри <see cref="BatchPrintingController"/>
        /// </summary>
        protected override List<DataRowItem> GetExportingItem(IGridController grid)
        {
            // Builds one XML string, such as
            // <XML><ID_TYPAL_ROUTE_ROUND_GLOBAL>…</ID_TYPAL_ROUTE_ROUND_GLOBAL>…</XML>, with one
            // child per selected row, so all ids reach the procedure as a single parameter.
            var xEl = new XDocument(
                new XElement("XML", 
                    grid.SelectedRows().Select(r => new XElement("ID_TYPAL_ROUTE_ROUND_GLOBAL", r["ID_TYPAL_ROUTE_ROUND_GLOBAL"]))
                    )
                );
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                using (var cmd = new SqlCommand("USP_TYPAL_ROUTE_ROUNDS_GET_INVOICES", cn) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddWithValue("ID_TYPAL_ROUTE_ROUND_GLOBAL_LIST", xEl.ToString());
                    cn.Open();
                    using (var dr = cmd.ExecuteReader())
                    {
                        // The rows are loaded into a DataTable first so they can be read by column
                        // name in the loop below.
                        var dt = new DataTable();
                        dt.Load(dr);
                        var res = new List<DataRowItem>();
                        foreach (DataRow row in dt.Rows)
                        {
                            var item = new DataRowItem();
                            // These are direct casts, so a DBNull value or a column of another
                            // type throws InvalidCastException instead of skipping the row.
                            item.Guid = (Guid)row["ID_INVOICE_OUT_GLOBAL"];
                            item.Id = (long)row["ID_INVOICE_OUT"];
                            item.Code = (string)row["MNEMOCODE"];
                            // Code and Text both take the invoice mnemocode.
                            item.Text = (string)row["MNEMOCODE"];
                            res.Add(item);
                        }
                        return res;
                    }
                }
            }
        }

    }
}
