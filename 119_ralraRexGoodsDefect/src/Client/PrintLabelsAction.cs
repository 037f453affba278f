/*
 * Printing action for the grid. The plain Execute delegates to BasePluginGridActionPrint.Execute,
 * passing this object, the grid controller, an empty string and true. The IPluginGridActionPrint
 * overload receives the chosen items and printer settings and collects each item's Guid into
 * id_labels.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.GoodsDefect.Client
{
    //Класс для печати ценников
    public class PrintLabelsAction : IPluginGridActionPrint, IPluginGridAction
    {
        private Dictionary<long, decimal> lots;

        #region IPluginGridAction members
        public void Execute(IGridController gridController, DataRow row)
        {
            MetaData.ExternReport.BasePluginGridActionPrint.Execute(this, gridController, string.Empty, true);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled for any selected row, with no license or state check.
            return row != null;
        }
        #endregion

        #region IPluginGridActionPrint members
        public void Execute(IGridController gridController, IEnumerable<MetaData.Client.DataRowItem> items, System.Drawing.Printing.PrinterSettings ps)
        {
            List<Guid> id_labels = new List<Guid>();

            foreach (MetaData.Client.DataRowItem item in items)
            {
                id_labels.Add(item.Guid);
            }

            Server.DEFECT_JOURNAL_BL defectJournalBL = new Server.DEFECT_JOURNAL_BL();
        }
        #endregion
    }
}
