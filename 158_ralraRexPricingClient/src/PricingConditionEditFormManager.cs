/*
 * Opens the pricing condition dialog in the given mode and refreshes the grid if the user
 * confirms. The type comes from the first filter parameter named @PARAM_TYPE, matched
 * case-insensitively, using its Value2; if no type is found, the method throws. Edit and Copy take
 * the controller's current row id, while Add takes the row id of the plugin form's first grid.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Client {
    public class PricingConditionEditFormManager {
        public static void Edit(IGridController gridController, EEditMode editMode) {
            long rowId;
            String paramType = string.Empty;
            bool found = false;

            foreach (MetaFilter metaFilter in gridController.MetaGrid.MetaFilterList) {
                foreach (MetaParameter metaParameter in metaFilter.ParamList) {
                    if ("@PARAM_TYPE".Equals(metaParameter.Name, StringComparison.InvariantCultureIgnoreCase)) {
                        paramType = ((object)metaParameter.Value2).ToString();
                        found = true;
                        break;
                    }
                }

                // Also leave the outer loop, so the first match wins.
                if (found) break;
            }

            if (paramType == string.Empty) throw new Exception("Не могу найти @PARAM_TYPE");

            if (editMode == EEditMode.Edit || editMode == EEditMode.Copy) {
                rowId = gridController.RowId();
            }
            else {
                rowId = gridController.PluginForm.Grid(0).RowId();
            }
            
            PricingConditionForm frmCondition = new PricingConditionForm();

            frmCondition.Initialize(rowId, paramType, editMode);
            frmCondition.ShowInTaskbar = false;

            // Only OK triggers a refresh.
            if (frmCondition.ShowDialog() == DialogResult.OK) {
                gridController.RefreshData();
            }
        }
    }
}
