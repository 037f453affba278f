using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    /// <summary>
    /// Ячейка компактного вида: в одной ячейке два значения строки - своё (поставщика) и значение
    /// свойства SecondValueMember той же строки (товара справочника), второе под первым.
    /// </summary>
    public class DataGridViewDualValueCell : DataGridViewTextBoxCell
    {
        public DataGridViewDualValueCell()
        {
            Style.WrapMode = DataGridViewTriState.True;
        }

        public DataGridViewDualValueCell(string secondValueMember)
            : this()
        {
            SecondValueMember = secondValueMember;
        }

        /// <summary>
        /// Свойство строки, чьё значение выводится второй строкой.
        /// </summary>
        public string SecondValueMember { get; set; }

        /// <summary>
        /// Формат чисел обоих значений (например "#0.00").
        /// </summary>
        public string NumberFormat { get; set; }

        public override object Clone()
        {
            var cell = (DataGridViewDualValueCell)base.Clone();
            cell.SecondValueMember = SecondValueMember;
            cell.NumberFormat = NumberFormat;
            return cell;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return FormatValue(value) + Environment.NewLine + FormatValue(GetSecondValue(rowIndex));
        }

        private object GetSecondValue(int rowIndex)
        {
            var list = DataGridView == null ? null : DataGridView.DataSource as IList;
            if (list == null || rowIndex < 0 || rowIndex >= list.Count || string.IsNullOrEmpty(SecondValueMember))
                return null;
            var item = list[rowIndex];
            var property = item == null ? null : TypeDescriptor.GetProperties(item)[SecondValueMember];
            return property == null ? null : property.GetValue(item);
        }

        private string FormatValue(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (value is bool)
                return (bool)value ? "Да" : "Нет";
            var formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(NumberFormat) && !(value is string))
                return formattable.ToString(NumberFormat, null);
            return value.ToString();
        }
    }
}
