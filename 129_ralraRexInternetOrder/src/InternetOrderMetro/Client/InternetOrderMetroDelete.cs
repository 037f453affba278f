/*
 * Grid action that deletes every selected metro row that is not already deleted and skips the
 * rest; the row argument of Execute is ignored. It is enabled while at least one selected row
 * qualifies, and one private check filters rows in both places.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;


namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroDelete : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            InternetOrderMetroController controller = new InternetOrderMetroController(gridController);
            foreach (DataRow iRow in gridController.SelectedRows())
            {
                if (IsEnabled(iRow))
                {
                    // Each row goes through the controller separately, so each gets its own lock
                    // and grid refresh.
                    controller.Delete(new DataRowItem(gridController, iRow));
                }
            }
        }
        /// <summary>
        /// A row counts as live when DATE_DELETED equals DateTime.MinValue; a null row never
        /// qualifies.
        /// </summary>
        private bool IsEnabled(DataRow row)
        {
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            foreach (DataRow iRow in gridController.SelectedRows())
            {
                if (IsEnabled(iRow))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
