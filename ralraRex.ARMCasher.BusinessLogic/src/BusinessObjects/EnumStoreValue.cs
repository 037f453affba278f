using System;
using System.Linq;
using System.Reflection;
using ralraRex.Common;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Перевод значений перечислений в строковые коды БД (EnumDbStoreValue) и обратно. У значения
    /// может быть несколько имён (синонимы без атрибутов): атрибут ищется у всех имён значения.
    /// </summary>
    internal static class EnumStoreValue
    {
        public static string ToStore<T>(T value) where T : struct
        {
            EnumDbStoreValueAttribute attribute = GetAttribute<T, EnumDbStoreValueAttribute>(value);
            return attribute != null ? attribute.Value : value.ToString();
        }

        public static T FromStore<T>(string code, T defaultValue) where T : struct
        {
            if (string.IsNullOrEmpty(code))
                return defaultValue;
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                EnumDbStoreValueAttribute attribute = (EnumDbStoreValueAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDbStoreValueAttribute), false);
                if ((attribute != null && attribute.Value == code) || field.Name == code)
                    return (T)field.GetValue(null);
            }
            return defaultValue;
        }

        /// <summary>
        /// Атрибут A первого из имён значения, у которого он есть.
        /// </summary>
        public static A GetAttribute<T, A>(T value) where T : struct where A : Attribute
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.GetValue(null).Equals(value))
                .Select(f => (A)Attribute.GetCustomAttribute(f, typeof(A), false))
                .FirstOrDefault(a => a != null);
        }
    }
}
