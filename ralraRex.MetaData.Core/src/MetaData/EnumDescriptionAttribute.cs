using System;
using System.ComponentModel;
using System.Reflection;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Текст значения перечисления (или самого перечисления) для пользователя. Это
    /// DescriptionAttribute, поэтому его читает и Utils.GetEnumDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum | AttributeTargets.Field, AllowMultiple = false)]
    public class EnumDescriptionAttribute : DescriptionAttribute
    {
        public EnumDescriptionAttribute(string value)
            : base(value)
        {
        }

        public string Value
        {
            get { return Description; }
        }

        /// <summary>
        /// Текст значения; без атрибута - имя значения.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            EnumDescriptionAttribute attribute = field == null
                ? null
                : (EnumDescriptionAttribute)GetCustomAttribute(field, typeof(EnumDescriptionAttribute), false);
            return attribute != null ? attribute.Value : value.ToString();
        }

        /// <summary>
        /// Текст значения перечисления T; без атрибута - имя значения.
        /// </summary>
        public static string GetEnumDescription<T>(T value) where T : Enum
        {
            return GetEnumDescription((Enum)value);
        }

        /// <summary>
        /// Есть ли такое значение в перечислении.
        /// </summary>
        public static bool ValidateEnum(Enum value)
        {
            return Enum.IsDefined(value.GetType(), value);
        }

        /// <summary>
        /// Значение перечисления по его тексту (или имени); неизвестный текст - исключение.
        /// </summary>
        public static object Parse(Type enumType, string text)
        {
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                EnumDescriptionAttribute attribute = (EnumDescriptionAttribute)GetCustomAttribute(field, typeof(EnumDescriptionAttribute), false);
                if ((attribute != null && attribute.Value == text) || field.Name == text)
                    return field.GetValue(null);
            }
            throw new ArgumentException(string.Format("Значение '{0}' не найдено в перечислении {1}", text, enumType.Name));
        }
    }
}
