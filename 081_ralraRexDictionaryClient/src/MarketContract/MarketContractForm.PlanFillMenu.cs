/*
 * Lets the user fill a whole plan grid column with one number. A right-click on the PurchaseQty or
 * PurchaseBonus column opens a one-item context menu. Choosing that item opens a dialog whose
 * numeric settings come from the column, and the entered value is written into every row. The rest
 * of the file copies the bonus unit choice into the edited contract, saves and reloads the goods
 * grid on navigation, and releases designer components on dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.Core;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.Dictionary.Client.MarketContract.Plan;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.MetaGe;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.Client.MarketContract;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.MarketContract
{
    public partial class MarketContractForm : BaseForm, IBaseFormMethods
    {
        private void dgvPlan_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            DataGridView dgv = (DataGridView)sender;
            DataGridView.HitTestInfo hitTest = dgv.HitTest(e.X, e.Y);
            // A hit outside any column gives -1, and column 0 is also skipped, so the first column
            // never shows the menu.
            if (hitTest.ColumnIndex <= 0)
                return;

            DataGridViewColumn col = dgv.Columns[hitTest.ColumnIndex];
            Point screenPoint = dgv.PointToScreen(new Point(e.X, e.Y));
            string propertyName = col.DataPropertyName;
            if (propertyName == "PurchaseQty" || propertyName == "PurchaseBonus")
            {
                // The menu is rebuilt on every click, so it holds only the fill item, and the
                // lambda captures the column and grid of this click.
                contextMenuForPlan.Items.Clear();
                ToolStripMenuItem fillItem = new ToolStripMenuItem(fillMenuCaption, null,
                    (s, args) => FillColumnForPlan((PlanParameterColumn)col, dgv));
                contextMenuForPlan.Items.Add(fillItem);
                contextMenuForPlan.Show(screenPoint.X, screenPoint.Y);
            }
        }

        private void FillColumnForPlan(PlanParameterColumn col, DataGridView dgv)
        {
            if (col == null)
                return;

            string caption = col.HeaderText;
            // The dialog uses the column's own numeric settings when its cell template has them,
            // otherwise a general fallback.
            DataGridViewNumericCell2 numericCell = col.CellTemplate as DataGridViewNumericCell2;
            NumericBehaviorSettings settings;
            if (numericCell != null)
                settings = numericCell.NumericBehaviorSettings;
            else
                settings = getNumericBehaviorSettingsForEditFormFromContextMenu();

            decimal value;
            using (MarketContractFillColumnForm form = new MarketContractFillColumnForm(settings))
            {
                form.Text = caption;
                // Cancelling the dialog leaves the grid unchanged.
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                value = form.Value;
            }

            string propertyName = col.DataPropertyName;
            if (propertyName == "PurchaseQty" || propertyName == "PurchaseBonus")
            {
                for (int rowIndex = 0; rowIndex < dgv.RowCount; rowIndex++)
                {
                    // Each row gets its own new object, e.g. entering 5 on 3 rows writes three
                    // objects, each with Value 5.
                    dgv.Rows[rowIndex].Cells[col.Index].Value = new PlanParameterWithOutFact { Value = value };
                }
                // The cells were set directly, so the grid is repainted to show the new values.
                dgv.Refresh();
            }
        }

        private void cbBonusUnitForPurchase_SelectedIndexChanged(object sender, EventArgs e)
        {
            MarketContract contract = (MarketContract)EditObject;
            // GetValueOrDefault turns a missing selection into the enum's default value.
            contract.BonusUnitForPurchaseValue = cbBonusUnitForPurchase.GetSelectedItem<BonusUnitForPurchase>().GetValueOrDefault();
        }

        private void bNextPrev_Click(object sender, EventArgs e)
        {
            // Saving comes first so the goods grid reloads from the saved contract.
            doSave();
            refreshGoodsDataGrid();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
