using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    public static class StringNullExtensions
    {
        /// <summary>
        /// Значение параметра процедуры: пустая строка (или null) уходит как NULL.
        /// </summary>
        public static object NullForEmpty(this string value)
        {
            return string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
        }
    }
}
