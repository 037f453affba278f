using System;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData
{
    /// <summary>
    /// Текст значения перечисления как расширение: value.GetEnumDescription().
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Текст из DescriptionAttribute (и EnumDescriptionAttribute) значения; без атрибута - имя значения.
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            return Utils.GetEnumDescription(value);
        }
    }
}
