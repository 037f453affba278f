using System;
using System.ComponentModel;

namespace ralraRex.MetaData.Core
{
    /// <summary>
    /// Текст значения перечисления для пользователя вместе с его числовым значением. Это
    /// DescriptionAttribute, поэтому его читает и Utils.GetEnumDescription.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumValueDescriptionAttribute : DescriptionAttribute
    {
        public EnumValueDescriptionAttribute(string description)
            : base(description)
        {
        }

        /// <summary>
        /// Числовое значение элемента перечисления.
        /// </summary>
        public int Value { get; set; }
    }
}
