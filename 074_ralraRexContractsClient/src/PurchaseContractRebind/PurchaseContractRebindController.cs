/*
 * Grid actions for purchase contract rebind documents. Each Execute builds a new
 * PurchaseContractRebindController around the grid and calls one method on it. Add, Edit and Copy
 * open the editor; Delete, Restore, Proc and UnProc change the document state and then refresh
 * that row by its Guid. IsEnabled gates each action on the DOC_STATE column: "SAVE" allows Delete
 * and Proc, "DEL" allows Restore, and "PROC" allows UnProc and LotMovement. Add is always enabled,
 * and Edit and Copy need only a selected row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Contracts.Client.PurchaseContractRebind
{
    public class Add : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            // No source row is passed, so Add works even when nothing is selected.
            plugin.Edit(null, EEditMode.Add);
        }


        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion Реализация IPluginGridAction
    }

    public class Edit : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            plugin.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }


        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return null != row;
        }

        #endregion Реализация IPluginGridAction
    }

    public class Copy : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            // Passes the selected row as the source, with Copy mode telling the controller to make
            // a new document from it.
            plugin.Edit(new DataRowItem(gridController, row), EEditMode.Copy);
        }


        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return null != row;
        }

        #endregion Реализация IPluginGridAction
    }

    public class Delete : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            // The same DataRowItem is used for the delete and the refresh, so the row refreshed is
            // the one acted on.
            DataRowItem item = new DataRowItem(gridController, row);
            plugin.Del(item);
            gridController.RefreshRow(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only saved documents can be deleted; a null row short-circuits before the column is
            // read.
            return null != row && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }

        #endregion Реализация IPluginGridAction
    }

    public class Restore : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);
            plugin.Restore(item);
            gridController.RefreshRow(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only documents in the "DEL" state can be restored, the reverse of Delete.
            return null != row && Utils.GetString(row, "DOC_STATE") == "DEL";
        }

        #endregion Реализация IPluginGridAction
    }

    public class Proc : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);
            // Processing moves a saved document to the state UnProc and LotMovement require.
            plugin.Proc(item);
            gridController.RefreshRow(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return null != row && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }

        #endregion Реализация IPluginGridAction
    }

    public class UnProc : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            PurchaseContractRebindController plugin = new PurchaseContractRebindController(gridController);
            DataRowItem item = new DataRowItem(gridController, row);
            plugin.UnProc(item);
            gridController.RefreshRow(item.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only after Proc, so processing can be undone only on processed documents.
            return null != row && Utils.GetString(row, "DOC_STATE") == "PROC";
        }

        #endregion Реализация IPluginGridAction
    }

    public class LotMovement : IPluginGridAction
    {
        #region Реализация IPluginGridAction

        public void Execute(IGridController gridController, DataRow row)
        {
            // Opens a separate plugin view instead of this controller; both parameters are set on
            // its first grid before the dialog is shown.
            var plugin = AppManager.GetPluginView("LOT_MOVEMENT");
            plugin.Grid(0).SetParameterValue("@ID_TABLE", 40);
            // The clicked row's Guid ties the movement list to this document.
            plugin.Grid(0).SetParameterValue("@ID_DOCUMENT", gridController.RowGuid(row));
            plugin.SelectMode = ESelectMode.Single;
            plugin.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return null != row && Utils.GetString(row, "DOC_STATE") == "PROC";
        }

        #endregion Реализация IPluginGridAction
    }
}
