using System;
using System.ComponentModel;
using System.Globalization;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Форматирование значений для печати на ККМ.
    /// </summary>
    public static class Extentions
    {
        /// <summary>
        /// Число с digits знаками после точки (по умолчанию два): 12.5 даёт "12.50".
        /// </summary>
        public static string FormatDecimal(this decimal value, int digits = 2)
        {
            return value.ToString("F" + digits, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Строка с переводом строки в конце.
        /// </summary>
        public static string NewLineString(this string value)
        {
            return value + Environment.NewLine;
        }

        /// <summary>
        /// Числовое значение элемента перечисления.
        /// </summary>
        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Печатает позиции чека текстом через drawString драйвера (чек зарегистрирован одной
        /// суммой): строка наименования и строка "количество x цена = сумма".
        /// </summary>
        public static void PrintChequeItemsSHRTIH(this DefaultKKMDriver driver, KKM_CHEQUE cheque, Action<string> drawString)
        {
            foreach (string line in DefaultKKMDriver.GetChequeItemLines(cheque))
                drawString(line);
        }

        /// <summary>
        /// Текст атрибута Description элемента перечисления, без него — имя элемента.
        /// </summary>
        public static string GetAttributeDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : value.ToString();
        }
    }
}
