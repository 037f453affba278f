/*
 * Lets the user calculate or clear minimum quantities for the rows of an assortment plan and
 * filter the grid by whether each row's minimum is filled. Object2Control sets the default period,
 * day count and expense mode, then calls ApplyFilter. ApplyFilter binds a filtered copy of the
 * plan list to the grid and passes every filled row to AssortmentMinCount. The Calculate button
 * sends the whole plan to the controller's AutoCalc, while the toolbar button and the Enter key
 * send only the selected rows. Manual edits, paired through editingQty between begin-edit and
 * end-edit, mark a row filled when its value changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.AssortmentPlan.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.AssortmentPlan.ReportForm;

namespace ralraRex.AssortmentPlan.Client
{
    public partial class AssortmentPlanQuantityMinForm : BaseForm, IBaseFormMethods
    {
        /// <summary>
        /// QUANTITY_MIN as it was when the current cell edit began; OnEndEdit compares against it
        /// to tell whether the user actually changed the value.
        /// </summary>
        decimal editingQty;

        public AssortmentPlanQuantityMinForm()
        {
            InitializeComponent();
            // These grid handlers are attached after InitializeComponent because tecGoods only
            // exists from that point on.
            tecGoods.DataGridView.CellFormatting += OnCellFormatting;
            tecGoods.BindingSource.CurrentChanged += OnGoodsCurrentChanged;
            tecGoods.DataGridView.KeyDown += OnGoodsKeyDown;
            tecGoods.GridCellBeginEdit += OnBeginEdit;
            tecGoods.GridCellEndEdit += OnEndEdit;
        }

        private void OnEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            BASE_ASSORTMENT_PLAN bap = (BASE_ASSORTMENT_PLAN)tecGoods.BindingSource[e.RowIndex];
            DataGridViewColumn column = tecGoods.DataGridView.Columns[e.ColumnIndex];
            // Edits to the filled checkbox column are left alone, so the user can toggle the flag
            // directly without it being recomputed here.
            if (column.DataPropertyName == "QUANTITY_MIN_FILLED") return;
            // A change to a positive value marks the row filled, for example 0 to 5. Changing 5 to
            // 0 or leaving the value at 5 keeps the existing flag, so zeroing a cell does not
            // unmark it.
            if (bap.QUANTITY_MIN != editingQty && bap.QUANTITY_MIN > 0)
            {
                bap.QUANTITY_MIN_FILLED = true;
            }
            // Re-reads the row so that OnCellFormatting repaints it, turning it green once it is
            // filled.
            tecGoods.BindingSource.ResetCurrentItem();
        }

        private void OnBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            BASE_ASSORTMENT_PLAN bap = (BASE_ASSORTMENT_PLAN)tecGoods.BindingSource[e.RowIndex];
            DataGridViewColumn column = tecGoods.DataGridView.Columns[e.ColumnIndex];
            // This guard mirrors the one in OnEndEdit, so editingQty is only captured for cells
            // whose end-edit comparison uses it.
            if (column.DataPropertyName == "QUANTITY_MIN_FILLED") return;
            editingQty = bap.QUANTITY_MIN;
        }

        private void OnGoodsKeyDown(object sender, KeyEventArgs e)
        {
            DataGridViewCell cell = tecGoods.DataGridView.CurrentCell;
            // While a cell is being edited, Enter and Delete keep their normal grid behaviour.
            if (cell == null || cell.IsInEditMode)
                return;
            // SuppressKeyPress stops the grid from also acting on the key, such as moving to the
            // next row on Enter.
            if (e.KeyData == Keys.Return)
            {
                tsbCalc_Click(sender, e);
                e.SuppressKeyPress = true;
            }
            if (e.KeyData == Keys.Delete)
            {
                tsbClear_Click(sender, e);
                e.SuppressKeyPress = true;
            }
        }

        private void OnGoodsCurrentChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // e.RowIndex indexes the BindingSource, which holds the filtered list that ApplyFilter
            // bound to the grid.
            BASE_ASSORTMENT_PLAN bap = (BASE_ASSORTMENT_PLAN)tecGoods.BindingSource[e.RowIndex];
            if (bap.QUANTITY_MIN_FILLED)
            {
                e.CellStyle.BackColor = Color.LightGreen;                
                e.CellStyle.SelectionBackColor = Color.DarkGreen;
            }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            AssortmentPlanQuantityMin targetObject = (AssortmentPlanQuantityMin)editObject;

            // An Id_contractor of 0 means the base plan, so the contractor label and picker are
            // hidden.
            lAssortmentPlan.Text = targetObject.Id_contractor > 0 ? "Ассортиментный план" : "Базовый ассортиментный план";

            mpContractor.Id = targetObject.Id_contractor;
            lContractor.Visible = mpContractor.Visible = targetObject.Id_contractor > 0;

            // The default analysis window is the 14 days ending today, and nbDays is set to 14,
            // which replaces the designer default of 3.
            ucPeriod.DateFrom = DateTime.Now.Date.AddDays(-14);
            ucPeriod.DateTo = DateTime.Now.Date;

            // Checking rbAll fires rbAll_CheckedChanged, which disables the two checkboxes through
            // SetCodeOpsState.
            rbAll.Checked = true;

            nbDays.Value = 14;

            ApplyFilter();
        }


        public void SetControlsState(bool canModify)
        {
            mpContractor.Enabled = false;
            bCalc.Enabled = bCalcEnabled;
            tsbCalc.Enabled = tsbCalcEnabled;
            tsbClear.Enabled = tsbClearEnabled;
        }

        public void Control2Object(IBusinessObject editObject)
        {
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }

        public string DocumentType
        {
            get
            {
                AssortmentPlanQuantityMin targetObject = (AssortmentPlanQuantityMin)EditObject;
                string lname = targetObject.Id_contractor == 0 ? "Базовый ассортиментный план" : "Ассортиментный план";
                return string.Format("{0}: {1}", lname, "Расчет минимального количества.");
            }
        }

        private void rbAll_CheckedChanged(object sender, EventArgs e)
        {
            SetCodeOpsState();
        }

        private void rbSelected_CheckedChanged(object sender, EventArgs e)
        {
            SetCodeOpsState();
        }

        private void SetCodeOpsState()
        {
            // The checkboxes only matter in selected mode, so they are enabled only when
            // rbSelected is checked.
            chkOpCodeCheque.Enabled = rbSelected.Checked;
            chkOpCodeInvoiceOut.Enabled = rbSelected.Checked;
            SetControlsState();
        }

        
        private bool bCalcEnabled
        {
            get
            {
                AssortmentPlanQuantityMin targetObject = (AssortmentPlanQuantityMin)EditObject;
                // Counts the full plan list, not the filtered grid, so Calculate stays usable even
                // when the current filter shows no rows.
                return codeOpsValid && targetObject.AssortmentPlan.Count > 0;
            }
        }

        private void bCalc_Click(object sender, EventArgs e)
        {
            // Requires nbDays < threshold < maximum rest, with strict inequalities. For example,
            // 14, 20 and 30 pass, but 14, 14 and 30 fail. Within this form the threshold and
            // maximum rest are used only by this check.
            if (!CheckValues())
            {
                MessageBox.Show("Порог формирования заказа должен быть больше Страхового запаса и меньше Максимального остатка");
                return;
            }
            if (!bCalcEnabled) return;
            AssortmentPlanQuantityMin targetObject = (AssortmentPlanQuantityMin)EditObject;
            // A false result means no expense types are chosen; the error has already been shown,
            // so the grid is not re-filtered.
            if (!AutoCalc(targetObject.AssortmentPlan)) return;
            ApplyFilter();
            SetControlsState();
        }

        private bool CheckValues()
        {
            if (nbDays.Value < nbLimCreateRequest.Value && nbLimCreateRequest.Value < nbMaxRest.Value)
            {
                return true;
            }
            return false;
        }
        protected override bool Save()
        {
            // Progress display stays on for the duration of the base save, and the finally block
            // switches it off even if the save throws.
            AssortmentPlanQuantityMinController controller = (AssortmentPlanQuantityMinController)_controller;
            try
            {
                controller.ShowProgress = true;
                return base.Save();
            }
            finally
            {
                controller.ShowProgress = false;
            }
        }

        private bool AutoCalc(List<BASE_ASSORTMENT_PLAN> list)
        {
            AssortmentPlanQuantityMin targetObject = (AssortmentPlanQuantityMin)EditObject;
            AssortmentPlanQuantityMinController controller = (AssortmentPlanQuantityMinController)_controller;

            if (codeOpsValid)
            {
                // rbAll adds both codes. rbSelected adds only the ticked ones, so with only Чеки
                // ticked the array is just "CHEQUE".
                List<string> codeOpers = new List<string>(2);
                if ((rbSelected.Checked && chkOpCodeCheque.Checked) || rbAll.Checked)
                    codeOpers.Add("CHEQUE");
                if ((rbSelected.Checked && chkOpCodeInvoiceOut.Checked) || rbAll.Checked)
                    codeOpers.Add("INVOICE_OUT");
                try
                {
                    controller.ShowProgress = true;
                    // The period and the truncated day count go into the parameter object. nbDays
                    // allows no decimals and at most 3 characters, so the int cast is exact.
                    controller.AutoCalc(
                        targetObject.Id_contractor,
                        list,
                        new AssortmentPlanQuantityMinCalculateParam(
                            ucPeriod.DateFrom,ucPeriod.DateTo, (int)nbDays.Value, codeOpers.ToArray())
                        );
                }
                finally
                {
                    controller.ShowProgress = false;
                }
                return true;
            }
            else
            {
                ShowError("Не заданы виды расхода");
                return false;
            }
        }

        private void ShowError(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);            
        }

        private void AssortmentPlanQuantityMinForm_Load(object sender, EventArgs e)
        {
            // Multi-select with full-row selection is needed because the calculate and clear
            // actions work on SelectedRows.
            tecGoods.ContextMenuGrid.Items.Clear();
            tecGoods.DataGridView.MultiSelect = true;
            tecGoods.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecGoods.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            SetControlsState();            
            LoadSettings();
        }

        bool codeOpsValid
        {
            get
            {
                // True in all-types mode, or in selected mode with at least one checkbox ticked.
                // If neither radio button is checked, it is false.
                return 
                    rbAll.Checked ||
                    (
                        rbSelected.Checked &&
                            (chkOpCodeCheque.Checked || chkOpCodeInvoiceOut.Checked)
                    );
            }
        }

        private bool tsbCalcEnabled
        {
            get
            {
                return codeOpsValid && tecGoods.DataGridView.SelectedRows.Count > 0;
            }
        }

        private void tsbCalc_Click(object sender, EventArgs e)
        {
            if (!tsbCalcEnabled) return;

            List<BASE_ASSORTMENT_PLAN> bapList = new List<BASE_ASSORTMENT_PLAN>();
            // Maps each selected item to its grid index so that only those rows are refreshed
            // after calculation. Dictionary.Add throws if the same item appears twice.
            Dictionary<BASE_ASSORTMENT_PLAN, int> bapDic = new Dictionary<BASE_ASSORTMENT_PLAN, int>();
            foreach (DataGridViewRow row in tecGoods.DataGridView.SelectedRows)
            {
                int curRow = row.Index;
                BASE_ASSORTMENT_PLAN bap = (BASE_ASSORTMENT_PLAN)tecGoods.BindingSource[curRow];
                bapDic.Add(bap, curRow);
                bapList.Add((BASE_ASSORTMENT_PLAN)tecGoods.BindingSource[curRow]);
            }
            // When AutoCalc returns false, the selected rows are not refreshed.
            if (!AutoCalc(bapList)) return;
            foreach (KeyValuePair<BASE_ASSORTMENT_PLAN, int> kvp in bapDic)
            {
                // ResetItem makes the grid re-read and recolour each recalculated row without
                // rebinding the list.
                tecGoods.BindingSource.ResetItem(kvp.Value);
            }
            SetControlsState();
        }

        private bool tsbClearEnabled
        {
            get
            {
                return tecGoods.DataGridView.SelectedRows.Count > 0;
            }
        }

        private void tsbClear_Click(object sender, EventArgs e)
        {
            if (!tsbClearEnabled) return;
            foreach (DataGridViewRow row in tecGoods.DataGridView.SelectedRows)
            {
                int curRow = row.Index;
                BASE_ASSORTMENT_PLAN bap = (BASE_ASSORTMENT_PLAN)tecGoods.BindingSource[curRow];
                // Clearing zeroes the minimum and unmarks the row, which removes its green
                // colouring once the row is reset.
                bap.QUANTITY_MIN = 0;
                bap.QUANTITY_MIN_FILLED = false;
                tecGoods.BindingSource.ResetItem(curRow);                
            }
            SetControlsState();
        }

        private void nbDays_ValueChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void ucPeriod_ValueChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkOpCodeCheque_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void chkOpCodeInvoiceOut_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
        }

        private void AssortmentPlanQuantityMinForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            SaveSettings();
        }

        private void LoadSettings()
        {
        }

        private void SaveSettings()
        {
        }

        private void ApplyFilter()
        {
            AssortmentPlanQuantityMin targetObject = (AssortmentPlanQuantityMin)EditObject;
            // FindAll builds a new list, so the grid holds a filtered copy. With the Filled filter
            // on, a row that is later cleared stays visible until ApplyFilter runs again.
            tecGoods.DataSource = targetObject.AssortmentPlan.FindAll(delegate(BASE_ASSORTMENT_PLAN bap)
               {
                   if (rbNoFilter.Checked) return true;
                   if (rbFilled.Checked && bap.QUANTITY_MIN_FILLED) return true;
                   return rbEmpty.Checked && !bap.QUANTITY_MIN_FILLED;
               });

            // Receives every filled row in the plan, whatever filter is currently applied to the
            // grid.
            AssortmentMinCount.SetItem(
                targetObject.AssortmentPlan.FindAll(bap => bap.QUANTITY_MIN_FILLED)
            );
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            // Re-filtering moves rows whose filled state changed since the last bind into or out
            // of view.
            ApplyFilter();
        }

        private void tecGoods_Load(object sender, EventArgs e)
        {

        }

        private void rbFilled_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the radio button being unchecked as well as the one being
            // checked, so switching filters runs ApplyFilter twice.
            ApplyFilter();
        }

        private void rbEmpty_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void rbNoFilter_CheckedChanged(object sender, EventArgs e)
        {
            ApplyFilter();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            // The report form is registered with AppManager and then shown modelessly, so this
            // form stays usable while the report is open.
            var form = new ReportForm.ReportForm();

            AppManager.RegisterForm(form, "");
            form.Show();
        }
    }
}
