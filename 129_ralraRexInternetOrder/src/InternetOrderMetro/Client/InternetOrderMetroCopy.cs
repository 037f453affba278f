/*
 * Grid action that opens the edit dialog in Copy mode for the clicked row, so the controller loads
 * that row's record with the copy flag set. It is enabled only for a row whose DATE_DELETED is
 * DateTime.MinValue, so deleted entries cannot be copied.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderMetro.Client
{
    public class InternetOrderMetroCopy : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            InternetOrderMetroController controller = new InternetOrderMetroController(gridController);
            controller.EditDialog(new DataRowItem(gridController, row), ralraRex.MetaData.Core.EEditMode.Copy);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }

        #endregion
    }
}
