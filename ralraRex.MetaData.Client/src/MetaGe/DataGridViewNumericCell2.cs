/*
 * Grid cell that formats, parses and edits numbers by NumericBehaviorSettings. Display goes
 * through GetFormattedValue, and typed text goes back through ParseFormattedValue.
 * InitializeEditingControl hands the same settings to the editing control as a NumericBehavior.
 * SetWeightStyle is called from a CellFormatting handler and switches a column between weight and
 * whole-number rules for each row.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.MetaData.MetaGe
{
    /// <summary>
    /// Числовая ячейка с правилами ввода (NumericBehaviorSettings): число знаков после запятой,
    /// разделители, знак; правится полем DataGridViewNumericEditingControl2.
    /// </summary>
    public class DataGridViewNumericCell2 : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Never null: the setter replaces null with default settings.
        /// </summary>
        private NumericBehaviorSettings settings = new NumericBehaviorSettings();

        public DataGridViewNumericCell2()
        {
            Style.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>Правила ввода числа.</summary>
        public NumericBehaviorSettings NumericBehaviorSettings
        {
            get { return settings; }
            set { settings = value ?? new NumericBehaviorSettings(); }
        }

        /// <summary>Число знаков после запятой.</summary>
        public int DecimalPlaces
        {
            get { return settings.DecimalPlaces; }
            // The cast to byte is unchecked, so values above 255 wrap; for example, 258 becomes 2.
            set { settings.DecimalPlaces = (byte)value; }
        }

        public override Type EditType
        {
            get { return typeof(DataGridViewNumericEditingControl2); }
        }

        public override object Clone()
        {
            DataGridViewNumericCell2 clone = (DataGridViewNumericCell2)base.Clone();
            // The clone gets the same settings object rather than a copy, so setting DecimalPlaces
            // on one cell changes the other as well.
            clone.settings = settings;
            return clone;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid creates a control of the EditType type; the as-cast leaves any other
            // control untouched.
            DataGridViewNumericEditingControl2 control = DataGridView.EditingControl as DataGridViewNumericEditingControl2;
            if (control != null)
                control.Behavior = new NumericBehavior(settings);
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            // Null and DBNull are shown as empty text.
            if (value == null || value == DBNull.Value)
                return string.Empty;
            try
            {
                // Values that Convert.ToDecimal cannot read as a number fall back to the grid's
                // default formatting.
                return new NumericBehavior(settings).Format(Convert.ToDecimal(value));
            }
            catch (FormatException)
            {
                return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            decimal number = new NumericBehavior(settings).Parse(Convert.ToString(formattedValue));
            // Nullable and missing value types reduce to the type to convert to: int? gives int,
            // and no ValueType gives decimal, so a parsed 12m in an int? column is returned as int
            // 12.
            Type valueType = Nullable.GetUnderlyingType(ValueType ?? typeof(decimal)) ?? ValueType ?? typeof(decimal);
            // For object or string columns the decimal is returned as it is.
            if (valueType == typeof(object) || valueType == typeof(string))
                return number;
            return Convert.ChangeType(number, valueType);
        }

        /// <summary>
        /// В обработчике форматирования таблицы (CellFormatting): ячейки колонки columnName
        /// весового товара (isWeight) получают три знака после запятой, прочие - целые числа.
        /// </summary>
        public static void SetWeightStyle(string columnName, bool isWeight, object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            // Header cells (index -1) and senders that are not grids are ignored.
            if (grid == null || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewColumn column = grid.Columns[e.ColumnIndex];
            // The column matches by its Name or by its DataPropertyName, ignoring case.
            if (!string.Equals(column.Name, columnName, StringComparison.OrdinalIgnoreCase)
                && !string.Equals(column.DataPropertyName, columnName, StringComparison.OrdinalIgnoreCase))
                return;
            NumericBehaviorSettings style = isWeight ? NumericBehaviorSettings.Weight : NumericBehaviorSettings.N0;
            // The cell's settings are replaced so that editing uses the same rules as the display.
            DataGridViewNumericCell2 cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewNumericCell2;
            if (cell != null)
                cell.NumericBehaviorSettings = style;
            if (e.Value == null || e.Value == DBNull.Value)
                return;
            try
            {
                e.Value = new NumericBehavior(style).Format(Convert.ToDecimal(e.Value));
                e.FormattingApplied = true;
            }
            catch (FormatException)
            {
                // Не число - значение показывается как есть.
            }
        }
    }
}
