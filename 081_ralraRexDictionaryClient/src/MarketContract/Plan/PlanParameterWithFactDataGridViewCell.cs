/*
 * Holds plan figures as small objects and connects them to DataGridView editing.
 * PlanParameterWithOutFact carries a single plan number, and PlanParameterWithFact carries a plan
 * number plus a fact number fixed at construction. Each has a cell class that declares it as the
 * value type and names its editor as EditType. That cell loads the value into the editor in
 * InitializeEditingControl and passes the editor's object back unchanged in ParseFormattedValue.
 * The editors keep the reference they were given and show its numbers in a numeric box. When read,
 * they write the box's number into that same object, so an edit updates the cell's object in
 * place.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    class PlanParameterWithOutFact
    {
        public decimal Value { get; set; }

        public override string ToString()
        {
            // The 0 format rounds to a whole number; for example, 149.6 is shown as "150".
            return string.Format(@"{0:0}", Value);
        }
    }

    class PlanParameterWithFact
    {
        /// <summary>
        /// The fact is set only by the constructor, so PlanValue is the only part an edit can
        /// change.
        /// </summary>
        private readonly decimal _factValue;

        public decimal PlanValue { get; set; }
        public decimal FactValue
        {
            get { return _factValue; }
        }

        public PlanParameterWithFact(decimal factValue)
        {
            _factValue = factValue;
        }

        public override string ToString()
        {
            // The fact comes first and the plan second: FactValue 120 and PlanValue 150 give "120
            // / 150".
            return string.Format(@"{0:0} / {1:0}", FactValue, PlanValue);
        }
    }

    class PlanParameterWithOutFactDataGridViewCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The base call has already put an instance of EditType into
            // DataGridView.EditingControl, so this cast holds.
            var editor = (PlanParameterWithOutFactDataGridViewEditingControl)DataGridView.EditingControl;
            editor.EditingControlFormattedValue = Value;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Any object of another type becomes a null cell value. The editor returns the object
            // it was given, so a normal commit keeps the cell's own object.
            return formattedValue as PlanParameterWithOutFact;
        }

        public override Type ValueType
        {
            get { return typeof(PlanParameterWithOutFact); }
        }

        public override Type EditType
        {
            get { return typeof(PlanParameterWithOutFactDataGridViewEditingControl); }
        }
    }

    class PlanParameterWithFactDataGridViewCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var editor = (PlanParameterWithFactDataGridViewEditingControl)DataGridView.EditingControl;
            editor.EditingControlFormattedValue = Value;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Same rule as the plan-only cell: anything that is not a PlanParameterWithFact
            // becomes null.
            return formattedValue as PlanParameterWithFact;
        }

        public override Type ValueType
        {
            get { return typeof(PlanParameterWithFact); }
        }

        public override Type EditType
        {
            get { return typeof(PlanParameterWithFactDataGridViewEditingControl); }
        }
    }

    class PlanParameterWithOutFactDataGridViewEditingControl : UserControl, IDataGridViewEditingControl
    {
        private readonly ralraRexNumericBox _nbPlan;
        private PlanParameterWithOutFact _value;

        public PlanParameterWithOutFactDataGridViewEditingControl()
        {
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

            Controls.Add(_nbPlan);

            _nbPlan.BringToFront();
            // Pushes the box 4 pixels down inside the cell.
            Padding = new Padding(0, 4, 0, 0);
        }

        private void OnPlanValueChanged(object sender, EventArgs e)
        {
            EditingControlValueChanged = true;
            // Tells the grid the cell has a pending change, so the edit is committed when the user
            // leaves the cell.
            EditingControlDataGridView.NotifyCurrentCellDirty(EditingControlValueChanged);
        }

        #region Члены IDataGridViewEditingControl

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning false lets the grid handle keys such as arrows and Tab as cell navigation
            // instead of passing them to the box.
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
                // With a null value the box is read-only, so this returns a fresh object that
                // holds the box's number.
                if (_value == null)
                {
                    return new PlanParameterWithOutFact { Value = _nbPlan.Value };
                }
                // This writes into the same object the cell holds, because the setter stored the
                // reference passed from InitializeEditingControl.
                _value.Value = _nbPlan.Value;
                return _value;
            }
            set
            {
                // This is a hard cast, so a non-null value of any other type throws
                // InvalidCastException here.
                _value = (PlanParameterWithOutFact)value;
                _nbPlan.Value = _value != null ? _value.Value : 0;
                // A null value leaves nothing to edit, so the box shows 0 and cannot be changed.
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

    class PlanParameterWithFactDataGridViewEditingControl : UserControl, IDataGridViewEditingControl
    {
        private readonly Label _lFact;
        private readonly ralraRexNumericBox _nbPlan;
        private PlanParameterWithFact _value;

        public PlanParameterWithFactDataGridViewEditingControl()
        {
            _lFact = new Label
            {
                AutoSize = true,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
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

            // Docking runs from the back of the z-order to the front. Moving the Fill box to the
            // front places the left-docked fact label first, and the box then fills the space that
            // remains.
            _nbPlan.BringToFront();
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
                if (_value == null)
                {
                    // FactValue is 0 here because no fact was loaded.
                    return new PlanParameterWithFact(0) { PlanValue = _nbPlan.Value };
                }
                // Only the plan part comes from the box; FactValue keeps the value it was
                // constructed with.
                _value.PlanValue = _nbPlan.Value;
                return _value;
            }
            set
            {
                _value = (PlanParameterWithFact)value;

                // The label shows the fact and the separator, for example "120 / ". Together with
                // the box, the editor reads like the cell's ToString text.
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
