/*
 * Grid action that mirrors the delete action: it restores every selected metro row whose
 * DATE_DELETED is not DateTime.MinValue, skips live rows and ignores the row argument. It is
 * enabled while at least one selected row is deleted.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroRestore : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            InternetOrderMetroController controller = new InternetOrderMetroController(gridController);
            foreach (DataRow iRow in gridController.SelectedRows())
            {
                if (IsEnabled(iRow))
                {
                    // Rows are restored one at a time, each with its own lock and grid refresh.
                    controller.Restore(new DataRowItem(gridController, iRow));
                }
            }       
        }
        /// <summary>
        /// This test is the opposite of the delete action's: a deletion date other than MinValue
        /// marks the row as deleted and restorable; a null row never qualifies.
        /// </summary>
        private bool IsEnabled(DataRow row)
        {
            return row != null && Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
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
