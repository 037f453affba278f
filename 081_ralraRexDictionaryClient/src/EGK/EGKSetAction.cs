/*
 * Grid action that opens EgkBindingForm as a modal dialog and disposes it once the dialog closes;
 * the grid and row it is given are not used.
 */
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Client.EGK
{
    public class EGKSetAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            using(EgkBindingForm f = new EgkBindingForm())
            f.ShowDialog();
        }

        /// <summary>
        /// Always enabled, whatever the grid or row, even when both are null.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
        #endregion
    }
}
