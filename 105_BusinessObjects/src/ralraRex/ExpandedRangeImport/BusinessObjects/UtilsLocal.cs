/*
 * Writes a value as a child element of root, choosing an AddNode overload by the value's runtime
 * type.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.ExpandedRangeImport.BusinessObjects
{
    public static class UtilsLocal
    {
        /// <summary>
        /// Элемент пишется всегда; для null он остаётся пустым.
        /// </summary>
        public static XmlNode AddNodeForNull(XmlNode root, string name, object value)
        {
            if (value == null)
                return root.AddNode(name);
            // DateTime and decimal also implement IFormattable, so they are tested first to reach
            // their own overloads. Other formattable values, such as a double 1.5, are written in
            // the invariant culture as "1.5" whatever the current culture is.
            if (value is DateTime)
                return root.AddNode(name, (DateTime)value);
            if (value is bool)
                return root.AddNode(name, (bool)value);
            if (value is decimal)
                return root.AddNode(name, (decimal)value);
            if (value is IFormattable)
                return root.AddNode(name, ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture));
            return root.AddNode(name, value.ToString());
        }
    }
}
