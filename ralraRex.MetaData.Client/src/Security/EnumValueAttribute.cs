/*
 * Attaches a string identifier to enum members and reads it back by reflection from the field that
 * declares the member.
 */
using System;

namespace ralraRex.MetaData.Security
{
    /// <summary>
    /// Значение (идентификатор), которое стоит за элементом перечисления.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumValueAttribute : Attribute
    {
        private readonly string value;

        public EnumValueAttribute(string value)
        {
            this.value = value;
        }

        public string Value
        {
            get { return value; }
        }

        /// <summary>
        /// Значение элемента перечисления; без атрибута - null.
        /// </summary>
        public static string Get(Enum item)
        {
            // ToString gives the member's name, so GetField finds its field. A value that is not a
            // single named member yields no field, so Get returns null for it, as it does when the
            // attribute is absent.
            System.Reflection.FieldInfo field = item.GetType().GetField(item.ToString());
            EnumValueAttribute attribute = field == null ? null : (EnumValueAttribute)GetCustomAttribute(field, typeof(EnumValueAttribute), false);
            return attribute == null ? null : attribute.Value;
        }
    }
}
