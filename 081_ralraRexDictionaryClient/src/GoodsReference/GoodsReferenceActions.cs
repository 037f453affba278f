/*
 * Provides delete and restore actions for goods-reference rows, plus a row style that paints
 * deleted rows red. Both actions share one enabling path: off without a catalog, and in a detail
 * grid off unless the goods edit action is enabled for the first grid's selected row. They then
 * split on DATE_DELETED. Execute asks for confirmation, calls GOODS_INFORMATION_BL.Delete with
 * true to delete or false to restore, and refreshes only that row.
 */
using ralraRex.Common;
using ralraRex.Common.Data;
using ralraRex.Common.Enumeration;
using ralraRex.Common.EnumConverters;
using ralraRex.Controls.Windows;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using System;
using System.Data;
using System.Windows.Forms;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.GoodsReference
{
    public class DeleteAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                // With no row, or when the user answers anything but Yes, nothing is called.
                if (row != null)
                    if (Logger.Ask("Вы действительно хотите удалить текущий код поставщика?") == DialogResult.Yes)
                    {
                        var id = gridController.RowId(row);

                        var businessLogic = (GOODS_INFORMATION_BL) BLProvider.Instance.GetBL(typeof (GOODS_INFORMATION_BL));
                        // The same Delete call serves both actions; the flag true marks the record
                        // deleted, and RestoreAction passes false.
                        businessLogic.Delete(id, true);

                        // Only the changed row is reloaded, which lets its DATE_DELETED and style
                        // update without refreshing the whole grid.
                        gridController.RefreshRow(id);
                    }
            }
            catch (Exception error)
            {
                // Errors from the business logic or the refresh are logged, not rethrown.
                Logger.Exception(error);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1)
                return false;
            if (gridController.MetaGrid.GridPosition == EGridPosition.gpDetail)
            {
                var leftGrid = gridController.PluginForm.Grid(0);
                var goodsEditAction = new GoodsFormEditAction(EEditMode.emEdit);
                if (!goodsEditAction.IsEnabled(leftGrid, leftGrid.SelectedRow()))
                    return false;
            }
            // Offered only for rows whose DATE_DELETED equals DateTime.MinValue, the inverse of
            // RestoreAction's test.
            return row != null &&
                   Utils.GetDate(row, "DATE_DELETED") == DateTime.MinValue;
        }
    }

    public class RestoreAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                if (row != null)
                    if (Logger.Ask("Вы действительно хотите восстановить текущий код поставщика?") == DialogResult.Yes)
                    {
                        var id = gridController.RowId(row);

                        var businessLogic = (GOODS_INFORMATION_BL) BLProvider.Instance.GetBL(typeof (GOODS_INFORMATION_BL));
                        businessLogic.Delete(id, false);

                        gridController.RefreshRow(id);
                    }
            }
            catch (Exception error)
            {
                Logger.Exception(error);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            if (gridController.PluginForm.CatalogId == -1)
                return false;
            if (gridController.MetaGrid.GridPosition == EGridPosition.gpDetail)
            {
                var leftGrid = gridController.PluginForm.Grid(0);
                var goodsEditAction = new GoodsFormEditAction(EEditMode.emEdit);
                if (!goodsEditAction.IsEnabled(leftGrid, leftGrid.SelectedRow()))
                    return false;
            }
            // Offered only for rows whose DATE_DELETED differs from DateTime.MinValue, so at most
            // one of Delete and Restore is enabled for a row.
            return row != null &&
                   Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
        }
    }

    class GoodsReferenceDeletingRowStyle: IRowStyle
    {
        public void SetRowStyle(DataRow row, RowStyleEvent rowStyle)
        {
            // IndexOf returns -1 when the table lacks the column, so such tables get no styling.
            var dateDeletedIndex = row.Table.Columns.IndexOf("DATE_DELETED");
            if (dateDeletedIndex >= 0)
            {
                // Here a non-null DATE_DELETED marks a deleted row; other rows keep their existing
                // colour.
                if (!(row[dateDeletedIndex] is DBNull))
                {
                    rowStyle.ForeColor = System.Drawing.Color.Red;
                }
            }
        }
    }
}
