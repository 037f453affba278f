using System;
using System.Data;
using System.Reflection;

namespace ralraRex.MetaData.Extensions
{
    /// <summary>
    /// Объект в строку таблицы (например, для привязки печатной формы к объекту).
    /// </summary>
    public static class DataRowExtensions
    {
        /// <summary>
        /// Строка новой таблицы с колонкой на каждое открытое свойство объекта (имя колонки - имя
        /// свойства); null - DBNull.
        /// </summary>
        public static DataRow ToDataRow<T>(this T item)
        {
            DataTable table = new DataTable(typeof(T).Name);
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo property in properties)
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            }
            DataRow row = table.NewRow();
            if (item != null)
            {
                foreach (DataColumn column in table.Columns)
                    row[column] = typeof(T).GetProperty(column.ColumnName).GetValue(item, null) ?? DBNull.Value;
            }
            table.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// То же, что ToDataRow (так строку объекта получают печатные формы сборщика, 055).
        /// </summary>
        public static DataRow GetDataRow<T>(this T item)
        {
            return ToDataRow(item);
        }
    }
}
