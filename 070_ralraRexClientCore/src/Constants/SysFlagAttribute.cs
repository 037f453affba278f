using System;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Системный флаг, которому соответствует значение перечисления: код флага и, если флаг
    /// общий для нескольких значений, его числовое (или строковое) значение.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class SysFlagAttribute : Attribute
    {
        public SysFlagAttribute(string code)
        {
            Code = code;
        }

        public SysFlagAttribute(string code, double value, string text)
            : this(code)
        {
            Value = value;
            Text = text;
        }

        public string Code { get; private set; }

        public double? Value { get; private set; }

        public string Text { get; private set; }
    }
}
