// Part of the DevExpress stand-in (no DevExpress type): reads the rows and fields of a data source
// (DataTable, DataView, BindingSource, IList) for the grid and the lookup editors.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.Data
{
    internal static class ListAccess
    {
        public static IList GetList(object dataSource, string dataMember)
        {
            if (dataSource == null) return null;
            var list = ListBindingHelper.GetList(dataSource, dataMember ?? "") as IList;
            if (list != null) return list;
            var e = ListBindingHelper.GetList(dataSource, dataMember ?? "") as IEnumerable;
            if (e == null) return null;
            var a = new ArrayList();
            foreach (var o in e) a.Add(o);
            return a;
        }

        public static PropertyDescriptorCollection GetProperties(IList list, object dataSource, string dataMember)
        {
            if (list is ITypedList) return ((ITypedList)list).GetItemProperties(null);
            if (list != null && list.Count > 0 && list[0] != null) return TypeDescriptor.GetProperties(list[0]);
            if (dataSource == null) return PropertyDescriptorCollection.Empty;
            // Mono leaves the three-argument overload unimplemented; without a member the one-argument one does the same.
            return string.IsNullOrEmpty(dataMember) ? ListBindingHelper.GetListItemProperties(dataSource) : ListBindingHelper.GetListItemProperties(dataSource, dataMember, null);
        }

        public static object GetValue(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return null;
            var drv = row as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(field) ? drv[field] : null;
            var dr = row as DataRow;
            if (dr != null) return dr.Table.Columns.Contains(field) ? dr[field] : null;
            var pd = TypeDescriptor.GetProperties(row).Find(field, true);
            return pd == null ? null : pd.GetValue(row);
        }

        public static void SetValue(object row, string field, object value)
        {
            if (row == null || string.IsNullOrEmpty(field)) return;
            var drv = row as DataRowView;
            if (drv != null) { drv.Row[field] = value ?? DBNull.Value; return; }
            var dr = row as DataRow;
            if (dr != null) { dr[field] = value ?? DBNull.Value; return; }
            var pd = TypeDescriptor.GetProperties(row).Find(field, true);
            if (pd == null || pd.IsReadOnly) return;
            if (value is DBNull) value = null;
            if (value != null && !pd.PropertyType.IsInstanceOfType(value))
            {
                Type t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                try { value = t.IsEnum ? Enum.ToObject(t, value) : Convert.ChangeType(value, t); } catch (Exception) { return; }
            }
            pd.SetValue(row, value);
        }

        /// <summary>Whether two field values are equal, comparing numbers by value (1 == 1m).</summary>
        public static bool ValuesEqual(object a, object b)
        {
            if (a is DBNull) a = null;
            if (b is DBNull) b = null;
            if (Equals(a, b)) return true;
            if (a == null || b == null) return false;
            if (a is IConvertible && b is IConvertible && IsNumber(a) && IsNumber(b))
                return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            return string.Equals(a.ToString(), b.ToString()) && a.GetType() == b.GetType();
        }

        private static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is decimal || o is double || o is float || o is uint || o is ulong || o is ushort || o is sbyte;
        }

        /// <summary>The DataRow behind a row object, or null.</summary>
        public static DataRow AsDataRow(object row)
        {
            var drv = row as DataRowView;
            return drv != null ? drv.Row : row as DataRow;
        }
    }
}
