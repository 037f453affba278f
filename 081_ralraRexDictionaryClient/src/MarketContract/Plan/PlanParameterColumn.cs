/*
 * Builds grid columns for the plan parameters of one contractor or contractor group and picks the
 * cell type for each parameter. CellTemplate chooses between the plan-only and fact-and-plan
 * cells, plain numeric or text cells, and a store-place cell. The store-place cell puts a
 * dictionary-select editor into the grid, loads its DataRowItem into that editor in
 * InitializeEditingControl and takes it back through ParseFormattedValue. The editor marks the
 * cell dirty on each value change so the grid commits it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.Client.MarketContract.Enums;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.MetaGe;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    internal class PlanParameterColumn : DataGridViewTextBoxColumn
    {
        private readonly PlanParameter _planParameter;
        private readonly Guid _idContractorGlobal;
        private readonly Guid? _idContractorGroupGlobal;

        public PlanParameter PlanParameter
        {
            get { return _planParameter; }
        }

        public Guid IdContractorGlobal
        {
            get { return _idContractorGlobal; }
        }

        public Guid? IdContractorGroupGlobal
        {
            get { return _idContractorGroupGlobal; }
        }

        public bool IsGroup
        {
            get
            {
                // A group needs a value other than Guid.Empty. CellTemplate below checks only
                // HasValue, so a group id of Guid.Empty selects a contractor-bound cell there but
                // is not a group here.
                return IdContractorGroupGlobal != null && IdContractorGroupGlobal.Value != Guid.Empty;
            }
        }

        public PlanParameterColumn(PlanParameter planParameter, Guid idCntractorGlobal, Guid? idContractorGroupGlobal = null)
        {
            _planParameter = planParameter;
            _idContractorGlobal = idCntractorGlobal;
            _idContractorGroupGlobal = idContractorGroupGlobal;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                // A contractor id other than Guid.Empty, or any group id, selects a
                // contractor-bound cell. In that case PurchaseQty gets the plan-only cell.
                if (_planParameter == PlanParameter.PurchaseQty && (_idContractorGlobal != Guid.Empty || _idContractorGroupGlobal.HasValue))
                {
                    return new PlanParameterWithOutFactDataGridViewCell
                        {
                            Style = { Alignment = DataGridViewContentAlignment.MiddleLeft }
                        };
                }
                // PurchaseQty with a contractor or group has already returned above. This branch
                // is therefore reached only for SaleQty with a contractor or group, which gets the
                // fact-and-plan cell.
                if (_planParameter == PlanParameter.PurchaseQty && (_idContractorGlobal != Guid.Empty || _idContractorGroupGlobal.HasValue)
                    || _planParameter == PlanParameter.SaleQty && (_idContractorGlobal != Guid.Empty || _idContractorGroupGlobal.HasValue))
                {
                    return new PlanParameterWithFactDataGridViewCell
                        {
                            Style = { Alignment = DataGridViewContentAlignment.MiddleLeft }
                        };
                }
                // Reached only for PurchaseQty with an empty contractor id and no group id, which
                // gets a plain right-aligned text cell.
                if (_planParameter == PlanParameter.PurchaseQty)
                {
                    return new DataGridViewTextBoxCell { Style = { Alignment = DataGridViewContentAlignment.MiddleRight } };
                }
                // PurchaseQty is fully handled by now. So SaleQty without a contractor or group,
                // PurchasePlan and SalePlan get a numeric cell with no decimals.
                if (_planParameter == PlanParameter.PurchaseQty || _planParameter == PlanParameter.SaleQty
                    || _planParameter == PlanParameter.PurchasePlan || _planParameter == PlanParameter.SalePlan)
                {
                    return new DataGridViewNumericCell2
                        {
                            Style = { Alignment = DataGridViewContentAlignment.MiddleRight },
                            DecimalPlaces = 0
                        };
                }
                // Bonus values keep two decimal places.
                if (_planParameter == PlanParameter.SaleBonus || _planParameter == PlanParameter.SaleProvisorBonus)
                {
                    return new DataGridViewNumericCell2
                        {
                            Style = { Alignment = DataGridViewContentAlignment.MiddleRight },
                            DecimalPlaces = 2
                        };
                }
                if (_planParameter == PlanParameter.StoreStorePlace || _planParameter == PlanParameter.PurchaseStorePlace || _planParameter == PlanParameter.SaleStorePlace)
                {
                    return new PlanParameterStorePlaceDataGridViewCell();
                }
                // Any other PlanParameter value has no cell type and throws as soon as the grid
                // asks for a template.
                throw new ArgumentOutOfRangeException();
            }
        }
    }

    internal class PlanParameterStorePlaceDataGridViewCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // base.InitializeEditingControl has already placed an instance of EditType in
            // DataGridView.EditingControl, so this cast matches. The cell's current value is then
            // loaded into that editor.
            var editor = (PlanParameterStorePlaceDataGridViewEditingControl)DataGridView.EditingControl;
            editor.EditingControlFormattedValue = Value;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Anything that is not a DataRowItem becomes a null cell value.
            return formattedValue as DataRowItem;
        }

        public override Type ValueType
        {
            get { return typeof(DataRowItem); }
        }

        public override Type EditType
        {
            get { return typeof(PlanParameterStorePlaceDataGridViewEditingControl); }
        }
    }

    internal class PlanParameterStorePlaceDataGridViewEditingControl : MetaPluginDictionarySelectControl, IDataGridViewEditingControl
    {
        public override string PluginMnemocode
        {
            // Selects which dictionary plugin the inherited select control works with.
            get { return @"STORE_PLACE_NEW"; }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            // The base handler runs first, and then the grid is told the current cell has a
            // pending change, so the edit is committed when the user leaves the cell.
            base.OnValueChanged(e);
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(EditingControlValueChanged);
        }

        #region Члены IDataGridViewEditingControl

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The editor takes the cell's colours so it matches the row's current style.
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning false lets the grid handle keys such as arrows and Tab as cell navigation
            // instead of passing them to the control.
            return false;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Selection happens after margins are set, and only when the grid asks for it.
            SetMargins();
            if (selectAll)
            {
                SelectAll();
            }

        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get
            {
                // An empty selection reaches the grid as null rather than as an empty item.
                return ValueIsNullOrEmpty(Value) ? null : Value;
            }
            set
            {
                // Only the item's Guid is kept. A null value clears the selection by setting
                // Guid.Empty.
                var dataRowItem = (DataRowItem)value;
                Guid = dataRowItem != null ? dataRowItem.Guid : Guid.Empty;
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
