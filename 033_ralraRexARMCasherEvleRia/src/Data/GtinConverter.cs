using System;
using System.Text;

namespace ralraRex.ARMCasher.EvleRia.Data
{
    /// <summary>
    /// Коды товара для документов ККТ в шестнадцатеричной записи: байты строки кода, код товара
    /// маркированного товара (тег 1162: тип 44 4D, GTIN в 6 байтах, серийный номер) и код товара по
    /// штрихкоду (тип по длине штрихкода: 45 0D — EAN-13, 45 08 — EAN-8, иначе 00 00).
    /// </summary>
    public static class GtinConverter
    {
        /// <summary>
        /// Байты строки (ASCII) в шестнадцатеричной записи через separator.
        /// </summary>
        public static string ConvertFromStringToHex(string sourceString, string separator)
        {
            return BitConverter.ToString(Encoding.ASCII.GetBytes(sourceString ?? string.Empty)).Replace("-", separator);
        }

        /// <summary>
        /// Код товара маркированного товара по GTIN и серийному номеру.
        /// </summary>
        public static string ConvertGtin(string gtin, string serial)
        {
            long number;
            if (!long.TryParse(gtin, out number) || string.IsNullOrEmpty(serial))
                throw new FormatException(string.Format("Не удалось преобразовать значение {0} в GTIN формат", gtin));
            return string.Format("444D{0}{1}", ConvertToHexFromNumber(number), ConvertFromStringToHex(serial, string.Empty));
        }

        /// <summary>
        /// Код товара по штрихкоду: тип кода и номер в 6 байтах.
        /// </summary>
        public static string ConvertGtinFromBarcode(string barcode)
        {
            long number;
            if (!long.TryParse(barcode, out number))
                throw new FormatException(string.Format("Не удалось преобразовать штрихкод {0} в код товара", barcode));
            string type = barcode.Length == 13 ? "450D" : barcode.Length == 8 ? "4508" : "0000";
            return type + ConvertToHexFromNumber(number);
        }

        private static string ConvertToHexFromNumber(long number)
        {
            return number.ToString("X12");
        }
    }
}
