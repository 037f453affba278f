using System;
using System.Reflection;
using ralraRex.Common;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Перевод значений перечислений в строковые коды БД (EnumDbStoreValue) и обратно.
    /// </summary>
    internal static class EnumStoreValue
    {
        public static string ToStore<T>(T value) where T : struct
        {
            FieldInfo field = typeof(T).GetField(value.ToString());
            EnumDbStoreValueAttribute attribute = field == null
                ? null
                : (EnumDbStoreValueAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDbStoreValueAttribute), false);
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
    }
}
