/*
 * Turns NumericUpDown into a data-aware numeric editor and builds a grid cell editor on top of it.
 * The editor attaches a CommonControlBehavior, selects all its text on focus and turns empty text
 * into "0". NumericEditingControl<T> adds the IDataGridViewEditingControl members that the
 * DataGridView calls. It takes the cell style, converts values between the cell and decimal, and
 * formats them with an EFormatString. It also marks the current cell dirty whenever the text
 * changes, so the grid commits the edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Controls.NewControls
{
    public class ralraRexNumericEdit : NumericUpDown, ISupportBehavior, IDataAware
    {
        private System.ComponentModel.Container components = null;
        private CommonControlBehavior behavior;

        /*IDataAware [BEGIN]*/
        private bool valueRequired = false;
        private EventHandler valueRequiredChanged;
        private string dataMember = null;
        [DefaultValue(null)]
        [Browsable(false)]
        public CommonControlBehavior Behavior
        {
            // Created in the constructor and kept for the life of the control; the property has no
            // setter.
            get { return behavior; }
        }
        public event EventHandler ValueRequiredChanged
        {
            add { valueRequiredChanged += value; }
            remove { valueRequiredChanged -= value; }
        }
        [Description("Если истина, то в случае когда поле не заполнено рисует рамку, иначе нет.")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool ValueRequired
        {
            get { return valueRequired; }
            set
            {
                // Assigning the current value does nothing, so repeated assignments raise no event
                // and cause no repaint.
                if (valueRequired == value)
                    return;
                valueRequired = value;
                if (this.Parent != null)
                    this.Parent.Refresh();
                if (valueRequiredChanged != null)
                    valueRequiredChanged(this, EventArgs.Empty);
            }
        }
        [DefaultValue(null)]
        [Browsable(true)]
        [Description("Наименование поля в наборе данных")]
        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; }
        }
        [Browsable(false)]
        public virtual bool ValueIsNull
        {
            // Checks the displayed text, not Value; OnTextChanged replaces empty text with "0".
            get { return string.IsNullOrEmpty(Text); }
        }

        [Browsable(true)]
        [Description("Переводить фокус ввода при нажатии Enter?")]
        [DefaultValue(true)]
        public bool EnterMoveNextControl
        {
            get { return enterMoveNextControl; }
            set { enterMoveNextControl = value; }
        }
        /*IDataAware [END]*/

        public ralraRexNumericEdit(IContainer container) : this()
		{
            // Chains to the default constructor first, then registers with the container so that
            // disposing the container disposes this control too.
            container.Add((IComponent)this);
        }
        private bool enterMoveNextControl = true;

        public ralraRexNumericEdit()
        {            
            InitializeComponent();
            behavior = new CommonControlBehavior(this);            
            EnterMoveNextControl = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // With all text selected, typing replaces the whole number instead of inserting into
            // it.
            Select(0, this.Text.Length);
            base.OnGotFocus(e);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (string.IsNullOrEmpty(this.Text))
                this.Text = "0";
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }

    public class NumericEditingControl<T> : ralraRexNumericEdit, IDataGridViewEditingControl
        where T : struct
    {
        private DataGridView _editingControlDataGridView;
        private int _editingRowIndex;
        private bool _valueChanged;
        private EFormatString _format;

        #region IDataGridViewEditingControl Members

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public DataGridView EditingControlDataGridView
        {
            get { return _editingControlDataGridView; }
            set { _editingControlDataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            // Formats the decimal Value with the format string FormatString2 returns for _format,
            // so the grid receives text rather than a number.
            get { return this.Value.ToString(FormatString2.Format(_format)); }
            // Accepts any value Convert can turn into decimal, for example the int 5 becomes 5m; a
            // value outside Minimum and Maximum makes NumericUpDown throw
            // ArgumentOutOfRangeException.
            set { this.Value = (decimal)Convert.ChangeType(value, typeof(decimal)); }
        }

        public int EditingControlRowIndex
        {
            get { return _editingRowIndex; }
            set { _editingRowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops modifiers, so the editor keeps Shift+Left as well as
            // Left; all other keys are left to IsInputKey.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return IsInputKey(keyData);
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Ignores selectAll and always selects the whole text, the same as OnGotFocus.
            Select(0, this.Text.Length);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public EFormatString Format
        {
            get { return _format; }
            set { _format = value; }
        }
        #endregion

        protected override void OnTextBoxTextChanged(object source, EventArgs e)
        {
            // Marks the edit as changed and tells the grid the current cell is dirty, so leaving
            // the cell commits the value; without a hosting grid, only the flag is set.
            EditingControlValueChanged = true;
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnTextBoxTextChanged(source, e);
        }
    }
}
