/*
 * Formats any object as a brace-wrapped list of its public properties, using a DisplayName
 * attribute where one is present. For example, properties A=1 and B=x give "{A=1, B=x}", and an
 * object with no properties gives "{}".
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace ralraRex.GenericInvoiceLoader
{
    public class ToStringHelper
    {
        public static String ToString(Object obj)
        {
            String str = String.Empty;
            PropertyInfo[] info = obj.GetType().GetProperties();
            foreach (PropertyInfo pi in info)
            {
                if (str != String.Empty) str += ", ";
                str = str + GetLocalName(pi) + "="
                    + pi.GetValue(obj, null).ToString();
            }
            str = "{" + str;
            str += "}";
            return str;
        }

        private static String GetLocalName(PropertyInfo pi)
        {
            // Inherited attributes count too, and only the first DisplayName found is used.
            Object[] attrs = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
            if (attrs.Length == 0)
                return pi.Name;
            else
            {
                DisplayNameAttribute dn = (DisplayNameAttribute)attrs[0];
                return dn.DisplayName;
            }
        }
    }
}
