/*
 * Opens the barcode dialog for the goods row selected in the form's first grid, not for the
 * clicked row. After an OK result it clears the barcode remembered by ralraRexBarcodeTextBox and
 * reloads the grid. The goods name comes from the first non-empty of three columns, and without a
 * name or a positive id nothing happens.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
    public class AddBarcodeAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            // The goods always come from the selection in Grid(0); the row argument is not read.
            DataRow gridGoodsRow = gridController.PluginForm.Grid(0).SelectedRow();
            if (gridGoodsRow == null)
            {
                return;
            }

            long idGoods = Utils.GetLong(gridGoodsRow, "ID_GOODS");
            string goodsName = Utils.GetString(gridGoodsRow, "NAME");
            // Several column names are tried because goods grids name the column differently, e.g.
            // NAME empty and GOODS_NAME "Milk" gives "Milk".
            if (string.IsNullOrEmpty(goodsName))
            {
                goodsName = Utils.GetString(gridGoodsRow, "GOODS_NAME");
            }

            if (string.IsNullOrEmpty(goodsName))
            {
                goodsName = Utils.GetString(gridGoodsRow, "GOODS");
            }

            if (string.IsNullOrEmpty(goodsName))
            {
                return;
            }

            // A zero or negative id also ends silently, even when a name was found.
            if (idGoods <= 0)
            {
                return;
            }

            using (BarcodeFormDict2 barcodeFormDict = new BarcodeFormDict2())
            {
                barcodeFormDict.GoodsName = goodsName;
                barcodeFormDict.IdGoods = idGoods;
                if (barcodeFormDict.ShowDialog() == DialogResult.OK)
                {
                    // The remembered scan is cleared only after a save, so a cancelled dialog
                    // keeps it for AddLastBarcodeAction.
                    ralraRexBarcodeTextBox.LastBarcode_Clear();
                    gridController.RefreshData();
                }
            }
        }

        /// <summary>
        /// Always enabled; a missing selection is handled by the early return in Execute.
        /// </summary>
        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
