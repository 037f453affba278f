/*
 * Calls IsActiveInvert on a new REPLICATION_CONFIG_BL for the id of every selected grid row, then
 * reloads the grid once; enabling needs only a non-null row, with no replication check.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Replication;

namespace ReplicationUI
{
    public class SessionIsActiveInvert : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            Guid id;
            REPLICATION_CONFIG_BL biz;
            foreach(DataRow r in gridController.SelectedRows())
            {
                id = gridController.RowGuid(r);
                biz = new REPLICATION_CONFIG_BL();
                biz.IsActiveInvert(id);
            } 
          
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
