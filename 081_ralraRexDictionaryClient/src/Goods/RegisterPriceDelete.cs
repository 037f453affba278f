/*
 * Deletes the clicked price record without confirmation, refreshes the grid and reselects the same
 * record.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Удаление цены на вкладке номенклатура
    /// </summary>
    public class RegisterPriceDelete : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            DataRowItem item = new DataRowItem(grid, row);
            new REGISTER_PRICE_BL().Delete(item.Id);

            GridController g = (GridController)grid;
            g.RefreshData();
            g.SelectRow(item);

        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Only rows not yet marked DELETED, with a positive ID_REGISTER_PRICE and IsES other
            // than "1", qualify. Rows with negative ids, which RegisterPriceRowStyle draws gray,
            // are excluded.
            return grid != null && row != null && row["DELETED"] == DBNull.Value && Utils.GetLong(row["ID_REGISTER_PRICE"]) > 0 && row["IsES"].ToString() != "1";
        }
    }
}
