/*
 * Opens the barcode dialog for the clicked barcode row, prefilled with its CODE and id. The goods
 * come from the selection in the first grid, with the same name fallback and checks as
 * AddBarcodeAction. After OK it clears the remembered scan, reloads and reselects the edited
 * barcode.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
    public class EditBarcodeAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            // Two rows are involved: row is the barcode in this grid, and the goods row is the
            // selection in Grid(0).
            DataRow gridGoodsRow = gridController.PluginForm.Grid(0).SelectedRow();
            if (gridGoodsRow == null)
            {
                return;
            }

            // Name fallback order is NAME, GOODS_NAME, then GOODS; an empty result or an id of 0
            // or less stops without a message.
            long idGoods = Utils.GetLong(gridGoodsRow, "ID_GOODS");
            string goodsName = Utils.GetString(gridGoodsRow, "NAME");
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

            if (idGoods <= 0)
            {
                return;
            }

            long barCodeId = gridController.RowId(row);
            string barCodeValue = Utils.GetString(row, "CODE");
            using (BarcodeFormDict2 barcodeFormDict = new BarcodeFormDict2())
            {
                barcodeFormDict.GoodsName = goodsName;
                barcodeFormDict.IdGoods = idGoods;
                barcodeFormDict.BarCodeValue = barCodeValue;
                // Passing IdBarCode is the only difference from AddBarcodeAction's dialog setup.
                barcodeFormDict.IdBarCode = barCodeId;
                if (barcodeFormDict.ShowDialog() == DialogResult.OK)
                {
                    CommonEx.Controls.ralraRexBarcodeTextBox.LastBarcode_Clear();
                    gridController.RefreshData();
                    // The row is found again by its id after RefreshData reloads the grid.
                    gridController.SelectRowById(barCodeId);
                }
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled with any clicked row; the goods checks run only in Execute, so an enabled
            // click may still do nothing.
            return row != null;
        }
    }
}
