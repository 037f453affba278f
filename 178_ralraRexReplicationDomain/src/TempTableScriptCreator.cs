/*
 * Builds a CREATE TABLE #T script from a type's public properties by reflection, one column per
 * property. GetScript walks the properties through EnumProperties, which marks only the first one
 * so that ScriptProperty leaves off its comma. ConvertType and TypeIsNullable choose each column's
 * SQL type and its NULL or NOT NULL.
 */
using System;
using System.Reflection;
using System.Text;

namespace ralraRex.Replication.Domain
{
    public class TempTableScriptCreator
    {
        public delegate void PropCallback(Type propType, string propName, bool first);
        /// <summary>
        /// Column order is whatever Type.GetProperties returns, which need not match declaration
        /// order.
        /// </summary>
        protected static void EnumProperties(Type type, PropCallback callback)
        {
            bool first = true;
            foreach (PropertyInfo property in type.GetProperties())
            {
                callback(property.PropertyType, property.Name, first);
                first = false;
            }
        }

        public static string GetScript(Type type)
        {
            const string scriptBegin = @"CREATE TABLE #T 
                (";
            const string scriptEnd = @")";

            var sb = new StringBuilder();
            EnumProperties(type, (PropertyType, propName, first) =>
            {
                sb.AppendLine(ScriptProperty(PropertyType, propName, first));
            });


            // A type with no public properties yields a table with no columns.
            return scriptBegin + sb + scriptEnd;
        }

        static string ScriptProperty(Type type, string name, bool first = false)
        {
            // For example, a first property string NAME becomes "[NAME] nvarchar(max) NULL", and a
            // later Guid? ID_X becomes ",[ID_X] uniqueidentifier NULL".
            return string.Format("{0}[{1}] {2} {3}", first ? "" : ",", name, ConvertType(type),
                TypeIsNullable(type) ? "NULL" : "NOT NULL");
        }

        protected static string ConvertType(Type type)
        {
            // Unwraps Nullable<T>; string and byte[] have no underlying type, so they stay as they
            // are. Double, Decimal and Single all map to float, and types not listed, such as
            // TimeSpan, throw.
            if (TypeIsNullable(type)) type = Nullable.GetUnderlyingType(type) == null ? type : Nullable.GetUnderlyingType(type);

            switch (type.FullName)
            {
                case "System.String": return "nvarchar(max)";
                case "System.Boolean": return "bit";
                case "System.DateTime": return "datetime";
                case "System.Guid": return "uniqueidentifier";
                case "System.Int64": return "bigint";
                case "System.Char": return "char";
                case "System.Int16": return "smallint";
                case "System.Int32": return "int";
                case "System.Double": return "float";
                case "System.Decimal":  return "float";
                case "System.Single": return "float";
                case "System.Byte[]": return "varbinary(max)";
                case "System.Byte": return "tinyint";
                default:
                    throw new Exception($"Поддержка перехода типа {type.FullName} в тип Sql не реализована");
            }
        }

        static bool TypeIsNullable(Type type)
        {
            // string and byte[] count as nullable, while a plain value type such as bool gives NOT
            // NULL.
            return type.FullName.StartsWith("System.Nullable") || type.FullName.Equals("System.String") || type.FullName.Equals("System.Byte[]");
        }
    }
}
