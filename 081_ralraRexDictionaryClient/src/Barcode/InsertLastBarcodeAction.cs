/*
 * Opens the barcode dictionary form in insert mode, prefilled with the barcode remembered by
 * ralraRexBarcodeTextBox. The value must first be 13 characters long and pass IsValidBarcode for
 * Barcode13; otherwise a message is shown and nothing opens. IsEnabled requires an open catalog
 * and a remembered barcode. In a detail grid it also requires the goods edit action to be enabled
 * for the selected goods. After OK the grid is reloaded and the remembered value cleared.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Actions.Goods;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Barcode
{
    public class InsertLastBarcodeAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            try
            {
                string barCode = ralraRexBarcodeTextBox.LastBarcode;
                BarcodeBelongType barcodeBelongType = BarcodeBelongType.IsNotStandart;
                // An empty value skips both checks, and the form then opens with an empty barcode.
                if (!string.IsNullOrEmpty(barCode))
                {
                    // Length is checked before the checksum, so a 12-character value stops here
                    // with the length message.
                    if (barCode.Length != 13)
                    {
                        Logger.ShowInfo("У штрихкода, сохраненного в памяти, неправильная длина.");
                        return;
                    }

                    if (!ralraRexBarcodeTextBox.IsValidBarcode(barCode, BarcodeType.Barcode13, out barcodeBelongType))
                    {
                        Logger.ShowInfo("У штрихкода, сохраненного в памяти, неправильная контрольная сумма.");
                        return;
                    }
                }

                using (BarcodeFormDict barcodeFormDict = new BarcodeFormDict())
                {
                    // The mode is set through InitForm first, and the barcode is assigned
                    // afterwards.
                    barcodeFormDict.InitForm(gridController, EEditMode.Insert);
                    barcodeFormDict.BarCodeValue = barCode;
                    // The plugin form is the dialog owner; the cast to Form throws if it is not a
                    // Form, and the catch below logs it.
                    barcodeFormDict.ShowDialog((Form)gridController.PluginForm);
                    if (barcodeFormDict.DialogResult == DialogResult.OK)
                    {
                        gridController.RefreshData();
                        // The remembered value is cleared only on OK, so a cancelled insert can be
                        // retried.
                        ralraRexBarcodeTextBox.LastBarcode_Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the casts above, is logged instead of reaching the grid
                // action caller.
                Logger.Exception(ex);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A CatalogId of -1 disables the action before any other check.
            if (gridController.PluginForm.CatalogId == -1)
            {
                return false;
            }

            switch (gridController.MetaGrid.GridPosition)
            {
                case ralraRex.MetaData.Core.Enums.EGridPosition.Detail:
                    // In a detail grid, permission follows the goods edit action on Grid(0)'s
                    // selected row; other grid positions skip this check.
                    IGridController goodsController = gridController.PluginForm.Grid(0);
                    var goodFormEditAction = new GoodsFormEditAction(EEditMode.Edit);
                    var enabled = goodFormEditAction.IsEnabled(goodsController, goodsController.SelectedRow());
                    if (!enabled)
                    {
                        return false;
                    }

                    break;
            }
            string lastBarcode = ralraRexBarcodeTextBox.LastBarcode;
            if (string.IsNullOrEmpty(lastBarcode))
            {
                return false;
            }

            return true;
        }
    }
}
