/*
 * Edits a plan figure next to a fixed fact figure inside a DataGridView cell. A label docked on
 * the left shows the fact value followed by " / ", and a numeric box fills the rest of the cell
 * for the plan value. The grid passes a PlanParameterWithFact into EditingControlFormattedValue,
 * and each change in the box marks the current cell dirty. Reading the formatted value writes the
 * box's number back into PlanValue of that same object, so a committed edit changes the object in
 * place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client.MarketContract.Plan.MarketContractPlanSaleQtyCalcForm
{
    internal class PlanParameterWithFactDataGridViewEditingControl : UserControl, IDataGridViewEditingControl
    {
        private readonly Label _lFact;
        private readonly ralraRexNumericBox _nbPlan;
        private PlanParameterWithFact _value;

        public PlanParameterWithFactDataGridViewEditingControl()
        {
            _lFact = new Label
                {
                    AutoSize = true,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Dock = DockStyle.Left
                };
            _nbPlan = new ralraRexNumericBox
                {
                    Behavior =
                        {
                            Settings = NumericBehaviorSettings.N0
                        },
                    Dock = DockStyle.Fill
                };
            _nbPlan.ValueChanged += OnPlanValueChanged;
            _nbPlan.BorderStyle = BorderStyle.None;
            
            Controls.Add(_lFact);
            Controls.Add(_nbPlan);
            
            // Controls.Add put the box last, and docking runs from the back of the z-order to the
            // front. Without this line the Fill box would be laid out first and cover the label.
            // Brought to the front, it takes only the space the label leaves.
            _nbPlan.BringToFront();
            // Shifts both children 4 pixels down inside the cell.
            Padding = new Padding(0, 4, 0, 0);
        }

        private void OnPlanValueChanged(object sender, EventArgs e)
        {
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(EditingControlValueChanged);
        }

        #region Члены IDataGridViewEditingControl

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return false;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get
            {
                // With nothing loaded the box is read-only, so a fresh object with FactValue 0
                // carries the box's number back to the grid.
                if (_value == null)
                {
                    return new PlanParameterWithFact(0) { PlanValue = _nbPlan.Value };
                }
                _value.PlanValue = _nbPlan.Value;
                return _value;
            }
            set
            {
                // The as cast turns a value of any other type into null, so the editor shows 0 / 0
                // with a read-only box instead of throwing.
                _value = value as PlanParameterWithFact;

                _lFact.Text = string.Format(@"{0:0} / ", _value != null ? _value.FactValue : 0);
                _nbPlan.Value = _value != null ? _value.PlanValue : 0;
                _nbPlan.ReadOnly = _value == null;
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        #endregion
    }
}
