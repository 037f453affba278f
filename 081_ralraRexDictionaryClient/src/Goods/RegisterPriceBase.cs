/*
 * Shared base for the add, copy and edit price actions; the subclass constructor fixes the mode.
 * It opens RegisterPriceForm for the clicked row and the current goods row of the first grid, then
 * refreshes the grid and reselects a row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.Goods
{
    public class RegisterPriceBase : IPluginGridAction
    {
        readonly ralraRex.MetaData.Core.EEditMode _mode;
        protected RegisterPriceBase(EEditMode editMode)
        {
            _mode = editMode;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            using (RegisterPriceForm form = new RegisterPriceForm())
            {
                var gridGoods = grid.PluginForm.Grid(0);
                Guid goodsGuid = gridGoods.RowGuid();
                DataRowItem item = new DataRowItem(grid, row);
                // Initialize returns a guid; in Add mode it identifies the new record, which
                // replaces the clicked row as the one to reselect.
                var guid = form.Initialize(item.Id, goodsGuid, _mode);
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                
                if (_mode == EEditMode.Add) //После добавления будет выделена позиция с новым ID
                    item = new DataRowItem(0, guid, null, null);

                GridController g = (GridController)grid;
                g.RefreshData();
                g.SelectRow(item);
                
            }
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // && binds before ||, so Add mode is always enabled. The other modes need a positive
            // ID_REGISTER_PRICE and an IsES other than "1", so a row with id -3 is disabled.
            return _mode == EEditMode.Add || grid != null && row != null && Utils.GetLong(row["ID_REGISTER_PRICE"]) > 0 && row["IsES"].ToString() != "1";
        }
    }
}
