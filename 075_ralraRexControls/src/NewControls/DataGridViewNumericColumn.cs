/*
 * Provides a grid column whose cells edit numbers of value type T through
 * NumericEditingControl<T>, within a minimum and maximum and shown in an EFormatString format. The
 * column hands the format and range to its cell template. When editing starts, the cell copies
 * them onto the editor, converted to decimal, and seeds the editor with the cell's value. Clone
 * carries these settings over to the cells the grid makes from the template.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;

namespace ralraRex.Controls.NewControls
{
    public class DataGridViewNumericCell<T> : DataGridViewTextBoxCell
        where T : struct
    {
        private EFormatString _format;
        private T _minValue = default(T);
        private T _maxValue = default(T);

        public DataGridViewNumericCell()
        {
        }

        public DataGridViewNumericCell(EFormatString format, T minValue, T maxValue)
        {
            _format = format;
            _minValue = minValue;
            _maxValue = maxValue;
        }
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // EditType makes the grid create a NumericEditingControl<T>, so this cast finds the
            // editor the grid has just set up.
            NumericEditingControl<T> editingControl = this.DataGridView.EditingControl as NumericEditingControl<T>;
            editingControl.Format = _format;
            // The range goes to the editor before the value, because NumericUpDown rejects a value
            // outside Minimum and Maximum. T must convert to decimal; a double beyond decimal's
            // range throws OverflowException.
            editingControl.Minimum = (decimal)Convert.ChangeType(_minValue, typeof(decimal));
            editingControl.Maximum = (decimal)Convert.ChangeType(_maxValue, typeof(decimal));
            // Null and DBNull start the editor at default(T); the cast throws when the cell holds a boxed value of another type than T.
            editingControl.EditingControlFormattedValue = (this.Value == null || this.Value == DBNull.Value) ? default(T) : (T)this.Value;
        }
        protected override System.Drawing.Rectangle GetErrorIconBounds(System.Drawing.Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            System.Drawing.Rectangle errorIconBounds = base.GetErrorIconBounds(graphics, cellStyle, rowIndex);
            if (errorIconBounds != System.Drawing.Rectangle.Empty)
            {
                // Pins the error icon 4 pixels from the cell's left edge and keeps its top and
                // size; empty bounds, meaning no icon, pass through unchanged.
                errorIconBounds = new System.Drawing.Rectangle(new System.Drawing.Point(4, errorIconBounds.Top), errorIconBounds.Size);
            }
            return errorIconBounds;
        }
        /// <summary>
        /// Type of numeric editing control used by this cell.
        /// </summary>
        public override Type EditType
        {
            get { return typeof(NumericEditingControl<T>); }
        }
        /// <summary>
        /// The type of the cell's <see cref="Value"/>.
        /// </summary>
        public override Type ValueType
        {
            get { return typeof(T); }
        }
        /// <summary>
        /// Sets the default value for new rows.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get { return default(T); }
        }
        public override object Clone()
        {
            // The base clone copies only base properties, so format and range are copied here;
            // without this, rows made from the template would edit with default(T) for both
            // bounds.
            DataGridViewNumericCell<T> cell = (DataGridViewNumericCell<T>)base.Clone();
            cell._format = _format;
            cell._minValue = _minValue;
            cell._maxValue = _maxValue;
            return cell;
        }

    }
    public class DataGridViewNumericColumn<T> : DataGridViewColumn
        where T : struct
    {
        /// <summary>
        /// With default(T) for both bounds, the range collapses to one value: for int, Minimum and
        /// Maximum are both 0.
        /// </summary>
        public DataGridViewNumericColumn() : this(EFormatString.Integer, default(T), default(T)) { }
        public DataGridViewNumericColumn(EFormatString format, T minValue, T maxValue)
            : base(new DataGridViewNumericCell<T>(format, minValue, maxValue))
        {
        }
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is allowed; otherwise the runtime type must be assignable from
                // DataGridViewNumericCell<T>, else InvalidCastException is thrown.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(DataGridViewNumericCell<T>)))
                {
                    throw new InvalidCastException("Must be a DataGridViewNumericCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
