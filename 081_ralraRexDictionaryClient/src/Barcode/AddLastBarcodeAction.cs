/*
 * Works like AddBarcodeAction, but prefills the dialog with the last barcode remembered by
 * ralraRexBarcodeTextBox. It is enabled only while such a barcode exists, and after an OK result
 * it clears it and reloads the grid.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
    public class AddLastBarcodeAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            DataRow gridGoodsRow = gridController.PluginForm.Grid(0).SelectedRow();
            if (gridGoodsRow == null)
            {
                return;
            }

            // Reads ID_GOODS and NAME directly, with no fallback columns and no check of id or
            // name before the dialog opens.
            long idGoods = Utils.GetLong(gridGoodsRow["ID_GOODS"]);
            string goodsName = Utils.GetString(gridGoodsRow["NAME"]);
            using (BarcodeFormDict2 barcodeFormDict = new BarcodeFormDict2())
            {
                barcodeFormDict.GoodsName = goodsName;
                barcodeFormDict.IdGoods = idGoods;
                barcodeFormDict.BarCodeValue = ralraRexBarcodeTextBox.LastBarcode;
                if (barcodeFormDict.ShowDialog() == DialogResult.OK)
                {
                    ralraRexBarcodeTextBox.LastBarcode_Clear();
                    gridController.RefreshData();
                }
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Empty or null LastBarcode disables the action, so Execute always has a value to
            // prefill.
            return !string.IsNullOrEmpty(ralraRexBarcodeTextBox.LastBarcode);
        }
    }
}
