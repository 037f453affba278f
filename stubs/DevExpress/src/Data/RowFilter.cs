// Part of the DevExpress stand-in (no DevExpress type): applies a view's filter string
// ("[FIELD] = 'x' OR [Y] == 1") to rows, through the expression engine of System.Data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text.RegularExpressions;

namespace DevExpress.Data
{
    internal static class RowFilter
    {
        /// <summary>The source indices of the rows that pass the filter.</summary>
        public static List<int> Apply(IList rows, IEnumerable<int> indices, PropertyDescriptorCollection props, string filter)
        {
            var result = new List<int>();
            var table = new DataTable();
            table.Columns.Add("__row", typeof(int));
            var used = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pd in props)
            {
                if (!Regex.IsMatch(filter, @"(^|[^\w])\[?" + Regex.Escape(pd.Name) + @"\]?($|[^\w])")) continue;
                Type t = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                bool simple = t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid);
                table.Columns.Add(pd.Name, simple ? t : typeof(string));
                used.Add(pd);
            }
            foreach (int i in indices)
            {
                var values = new object[used.Count + 1];
                values[0] = i;
                for (int k = 0; k < used.Count; k++)
                {
                    object v = used[k].GetValue(rows[i]);
                    if (v != null && !(v is DBNull) && table.Columns[k + 1].DataType == typeof(string) && !(v is string)) v = v.ToString();
                    values[k + 1] = v ?? DBNull.Value;
                }
                table.Rows.Add(values);
            }
            string expr = Regex.Replace(filter, "==", "=");
            expr = Regex.Replace(expr, "!=", "<>");
            foreach (DataRow r in table.Select(expr)) result.Add((int)r[0]);
            result.Sort();
            return result;
        }
    }
}
