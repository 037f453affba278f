using System;
using System.Xml.Serialization;

namespace ralraRex.MetaData.Client.Report
{
    /// <summary>
    /// Поле (колонка) табличного отчёта: какое поле данных, с каким заголовком, на каком месте
    /// и видно ли.
    /// </summary>
    [XmlInclude(typeof(FieldViewDecimal)), XmlInclude(typeof(FieldViewDate))]
    public class FieldView
    {
        public FieldView()
        {
            Visible = true;
        }

        public FieldView(string fieldName)
            : this()
        {
            FieldName = fieldName;
            Caption = fieldName;
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        /// <summary>Место колонки в отчёте (по возрастанию).</summary>
        public int FieldIndex { get; set; }

        /// <summary>Значение ячейки текстом; null и DBNull - пустая строка.</summary>
        public virtual string FormatValue(object value)
        {
            return value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value);
        }

        /// <summary>Атрибуты оформления ячейки колонки в HTML.</summary>
        public virtual string GetStyle()
        {
            return string.Empty;
        }
    }
}
