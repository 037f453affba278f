/*
 * Opens the formula dialog modally for the grid's current row and, when it closes with OK,
 * refreshes only that row in the grid.
 */
using System;
using System.Windows.Forms;

using ralraRex.MetaData.Core;
using ralraRex.Common;

namespace ralraRex.Pricing.Client {
    public class PriceCalcEntryFormulaEditFormManager {
        public static void Edit(IGridController gridController, EEditMode editMode) {
            long key = -1;
            if (editMode == EEditMode.Edit) {
                key = gridController.RowId();
            } else {
                throw new NotImplementedException();
            }

            PriceCalcEntryFormulaForm f = new PriceCalcEntryFormulaForm();
            f.Initialize(key, editMode);
            f.ShowInTaskbar = false;
            // ShowDialog blocks until the form closes; any result other than OK leaves the grid
            // untouched.
            DialogResult dr = f.ShowDialog();
            if (dr == DialogResult.OK) {
                gridController.RefreshRow(key);
            }

        }
    }
}
