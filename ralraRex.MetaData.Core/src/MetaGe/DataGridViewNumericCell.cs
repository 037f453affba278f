/*
 * Numeric grid cell: right-aligned, edited through DataGridViewNumericEditingControl, and on
 * commit turns the typed text into a number of the column's value type.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Числовая ячейка: правится полем DataGridViewNumericEditingControl, введённый текст
    /// читается и с точкой, и с запятой.
    /// </summary>
    public class DataGridViewNumericCell : DataGridViewTextBoxCell
    {
        public DataGridViewNumericCell()
        {
            Style.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        public override Type EditType
        {
            get { return typeof(DataGridViewNumericEditingControl); }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            decimal number = Utils.ParseDecimalCultureSafe(Convert.ToString(formattedValue, CultureInfo.CurrentCulture));
            // Takes the underlying type of a nullable ValueType and uses decimal when none is set:
            // int? becomes int, double stays double, null becomes decimal.
            Type valueType = Nullable.GetUnderlyingType(ValueType ?? typeof(decimal)) ?? ValueType ?? typeof(decimal);
            if (valueType == typeof(object) || valueType == typeof(string))
                return number;
            // Converting to an integer type rounds the fraction by Convert rules, so 2.5 becomes 2
            // and 3.5 becomes 4.
            return Convert.ChangeType(number, valueType, CultureInfo.InvariantCulture);
        }
    }
}
