/*
 * Grid action that ends each selected market act that is currently active. It is enabled when at
 * least one selected row qualifies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.BarcodeMarketAct
{
    public class End : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(ralraRex.MetaData.Core.IGridController gridController, System.Data.DataRow row)
        {
            var controller = new BarcodeMarketActController(gridController);
            // The row argument is ignored, and the whole grid selection is processed.
            var rowItems = gridController.SelectedRows();
            foreach (var rowItem in rowItems)
            {
                // Rows that fail the check are skipped, so a mixed selection ends only the active
                // acts.
                if (IsItemEnabled(rowItem))
                {
                    controller.EndMarketAct(new ralraRex.MetaData.Client.DataRowItem(gridController, rowItem));
                }
            }
        }

        /// <summary>
        /// A row qualifies when DATE_FROM is today or earlier and DATE_TO is either after today or
        /// at or below SqlDateTime.MinValue. For example, a row running from yesterday to tomorrow
        /// qualifies, but DATE_TO equal to today does not.
        /// </summary>
        private bool IsItemEnabled(DataRow row)
        {
            return row != null
                && (Utils.GetDate(row["DATE_TO"]) > DateTime.Now.Date
                        || Utils.GetDate(row["DATE_TO"]) <= System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                        && Utils.GetDate(row["DATE_FROM"]) <= DateTime.Now.Date;
        }


        public bool IsEnabled(ralraRex.MetaData.Core.IGridController gridController, DataRow row)
        {
            // This also ignores row, and it returns on the first qualifying selected row.
            foreach (var rowItem in gridController.SelectedRows())
            {
                if (IsItemEnabled(rowItem))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
