/*
 * Calls REGISTER_PRICE_BL.Restore for the clicked price record, refreshes the grid and reselects
 * the same record.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Goods
{
    /// <summary>
    /// Восстановление цены на вкладке номенклатура
    /// </summary>
    public class RegisterPriceRestore : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            DataRowItem item = new DataRowItem(grid, row);
            new REGISTER_PRICE_BL().Restore(item.Id);

            GridController g = (GridController)grid;
            g.RefreshData();
            g.SelectRow(item);

        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // This mirrors RegisterPriceDelete's test, except that the row must already have a
            // DELETED value; it also needs a positive ID_REGISTER_PRICE and IsES other than "1".
            return grid != null && row != null && row["DELETED"] != DBNull.Value && Utils.GetLong(row["ID_REGISTER_PRICE"]) > 0 && row["IsES"].ToString() != "1";
        }
    }
}
