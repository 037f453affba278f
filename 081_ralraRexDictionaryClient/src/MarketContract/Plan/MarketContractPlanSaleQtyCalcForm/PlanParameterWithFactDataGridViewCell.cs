/*
 * Text box cell whose value is a PlanParameterWithFact object rather than a string. It tells the
 * grid the value type and the editing control type, and gives the editor the object itself. When
 * editing ends, the editor's formatted value is taken back as that object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Dictionary.Client.MarketContract.Plan.MarketContractPlanSaleQtyCalcForm
{
    internal class PlanParameterWithFactDataGridViewCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The cast depends on EditType, which makes the grid create this control type.
            var dataGridViewPercentEditingControl = (PlanParameterWithFactDataGridViewEditingControl)DataGridView.EditingControl;
            // The raw Value is used instead of initialFormattedValue so the editor receives the
            // object itself and not its display text.
            dataGridViewPercentEditingControl.EditingControlFormattedValue = Value;
        }

        public override object ParseFormattedValue(
            object formattedValue,
            DataGridViewCellStyle cellStyle,
            TypeConverter formattedValueTypeConverter,
            TypeConverter valueTypeConverter)
        {
            // The editor returns the object itself, and any other value type yields null.
            return formattedValue as PlanParameterWithFact;
        }

        public override Type ValueType
        {
            get
            {
                return typeof(PlanParameterWithFact);
            }
        }

        public override Type EditType
        {
            get
            {
                return typeof(PlanParameterWithFactDataGridViewEditingControl);
            }
        }
    }
}
