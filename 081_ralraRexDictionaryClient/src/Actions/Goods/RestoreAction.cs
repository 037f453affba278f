/*
 * After a confirmation prompt, calls GOODS_BL.Delete with false for the row's id and then reloads
 * only that row.
 */
using System;
using System.Data;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.Actions.Goods
{
    public class RestoreAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                if (row != null && Logger.Ask("Вы действительно хотите восстановить текущую номенклатуру?") == System.Windows.Forms.DialogResult.Yes)
                {
                    var id = gridController.RowId(row);
                    ((GOODS_BL)BLProvider.Instance.GetBL(typeof(GOODS_BL))).Delete(id, false);
                    gridController.RefreshRow(id);
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one from the business layer, is reported through
                // Logger.Exception instead of leaving Execute.
                Logger.Exception(exc);
            }

        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A CatalogId of -1 disables the action; otherwise only rows whose DATE_EXCLUDED holds
            // a value qualify.
            if (gridController.PluginForm.CatalogId == -1)
                return false;
            return row != null && !(row["DATE_EXCLUDED"] is DBNull);
        }
    }
}
