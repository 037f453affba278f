using System;

namespace ralraRex.Kiz.Extensions.Parsers
{
    /// <summary>
    /// Разбор кода маркировки (GS1 DataMatrix) на составные части:
    /// (01) GTIN - 14 цифр, (21) серийный номер - до разделителя GS (символ 29),
    /// (91) ключ проверки, (92) код проверки, (17) срок годности ГГММДД, (10) серия.
    /// Код короба: (00) SSCC - 18 цифр.
    /// Допускаются префикс символики ("]d2", "]C1", "]Q3"), ведущий разделитель GS
    /// и запись с идентификаторами в скобках: "(01)04601234567890(21)...".
    /// </summary>
    public class KizParser
    {
        /// <summary>Разделитель полей переменной длины (FNC1).</summary>
        public const char GS = (char)29;

        /// <summary>Длина серийного номера лекарственного препарата.</summary>
        const int PharmaSerialLength = 13;

        /// <summary>Наибольшая длина серийного номера.</summary>
        const int MaxSerialLength = 20;

        KizParser()
        {
        }

        /// <summary>GTIN (01), 14 цифр.</summary>
        public string Gtin { get; private set; }

        /// <summary>Серийный номер (21).</summary>
        public string Serial { get; private set; }

        /// <summary>Ключ проверки (91).</summary>
        public string CheckKey { get; private set; }

        /// <summary>Код проверки (92).</summary>
        public string CheckCode { get; private set; }

        /// <summary>Срок годности (17) в виде ГГММДД.</summary>
        public string ExpirationDate { get; private set; }

        /// <summary>Серия (10).</summary>
        public string Batch { get; private set; }

        /// <summary>Код короба SSCC (00), 18 цифр.</summary>
        public string Sscc { get; private set; }

        /// <summary>SGTIN: GTIN и серийный номер подряд.</summary>
        public string GtinSgtin
        {
            get { return string.IsNullOrEmpty(Gtin) || string.IsNullOrEmpty(Serial) ? null : Gtin + Serial; }
        }

        /// <summary>
        /// Строка - код маркировки единицы товара: GTIN (01) и серийный номер (21).
        /// </summary>
        public static bool IsKiz(string code)
        {
            var result = Parse(code);
            return result != null && result.GtinSgtin != null;
        }

        /// <summary>
        /// Код короба SSCC из штрихкода короба ("00" + 18 цифр, в т.ч. "(00)..."); строка, которая
        /// не является штрихкодом короба, возвращается без изменений.
        /// </summary>
        public static string ParseBoxBarcode(string barcode)
        {
            if (string.IsNullOrWhiteSpace(barcode))
                return barcode;

            var result = Parse(barcode);
            return result != null && result.Sscc != null ? result.Sscc : barcode;
        }

        /// <summary>
        /// Разбор кода; null - строка не является кодом GS1 с GTIN или SSCC.
        /// </summary>
        public static KizParser Parse(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return null;

            var text = Normalize(code);
            var result = new KizParser();
            var ok = text.StartsWith("(", StringComparison.Ordinal)
                ? result.ReadBracketed(text)
                : result.ReadRaw(text);

            if (!ok)
                return null;

            return result.Gtin != null || result.Sscc != null ? result : null;
        }

        /// <summary>
        /// Убирает пробелы по краям, префикс символики и ведущие разделители GS.
        /// </summary>
        static string Normalize(string code)
        {
            var text = code.Trim().Replace("\r", string.Empty).Replace("\n", string.Empty);
            if (text.Length >= 3 && text[0] == ']')
                text = text.Substring(3);
            return text.TrimStart(GS);
        }

        bool ReadRaw(string text)
        {
            var position = 0;
            while (position < text.Length)
            {
                if (text[position] == GS)
                {
                    position++;
                    continue;
                }

                if (position + 2 > text.Length)
                    return false;

                var ai = text.Substring(position, 2);
                position += 2;
                switch (ai)
                {
                    case "01":
                        Gtin = ReadFixed(text, ref position, 14, true);
                        if (Gtin == null)
                            return false;
                        break;
                    case "00":
                        Sscc = ReadFixed(text, ref position, 18, true);
                        if (Sscc == null)
                            return false;
                        break;
                    case "17":
                        ExpirationDate = ReadFixed(text, ref position, 6, true);
                        if (ExpirationDate == null)
                            return false;
                        break;
                    case "21":
                        Serial = ReadSerial(text, ref position);
                        if (string.IsNullOrEmpty(Serial))
                            return false;
                        break;
                    case "10":
                        Batch = ReadVariable(text, ref position);
                        break;
                    case "91":
                        CheckKey = ReadKey(text, ref position);
                        break;
                    case "92":
                        CheckCode = ReadVariable(text, ref position);
                        break;
                    default:
                        // Прочие идентификаторы переменной длины пропускаются до разделителя.
                        if (!char.IsDigit(ai[0]) || !char.IsDigit(ai[1]))
                            return false;
                        ReadVariable(text, ref position);
                        break;
                }

                // Первым идет GTIN или SSCC: иначе это не код маркировки.
                if (Gtin == null && Sscc == null)
                    return false;
            }

            return true;
        }

        bool ReadBracketed(string text)
        {
            var position = 0;
            while (position < text.Length)
            {
                if (text[position] != '(')
                    return false;

                var close = text.IndexOf(')', position);
                if (close < 0)
                    return false;

                var ai = text.Substring(position + 1, close - position - 1);
                var next = text.IndexOf('(', close);
                var value = next < 0 ? text.Substring(close + 1) : text.Substring(close + 1, next - close - 1);
                value = value.Trim(GS, ' ');
                position = next < 0 ? text.Length : next;

                switch (ai)
                {
                    case "01":
                        if (!IsDigits(value, 14))
                            return false;
                        Gtin = value;
                        break;
                    case "00":
                        if (!IsDigits(value, 18))
                            return false;
                        Sscc = value;
                        break;
                    case "17":
                        if (!IsDigits(value, 6))
                            return false;
                        ExpirationDate = value;
                        break;
                    case "21":
                        if (value.Length == 0 || value.Length > MaxSerialLength)
                            return false;
                        Serial = value;
                        break;
                    case "10":
                        Batch = value;
                        break;
                    case "91":
                        CheckKey = value;
                        break;
                    case "92":
                        CheckCode = value;
                        break;
                }

                if (Gtin == null && Sscc == null)
                    return false;
            }

            return true;
        }

        static string ReadFixed(string text, ref int position, int length, bool digits)
        {
            if (position + length > text.Length)
                return null;

            var value = text.Substring(position, length);
            if (digits && !IsDigits(value, length))
                return null;

            position += length;
            return value;
        }

        static string ReadVariable(string text, ref int position)
        {
            var end = text.IndexOf(GS, position);
            if (end < 0)
                end = text.Length;

            var value = text.Substring(position, end - position);
            position = end;
            return value;
        }

        /// <summary>
        /// Серийный номер идет до разделителя GS. Если разделитель потерян (ввод с клавиатуры),
        /// длина берется по формату лекарственного препарата: 13 символов, за которыми следуют
        /// (91) ключ проверки из 4 символов и (92) код проверки, либо (93) код проверки.
        /// </summary>
        static string ReadSerial(string text, ref int position)
        {
            var end = text.IndexOf(GS, position);
            if (end >= 0)
            {
                var serial = text.Substring(position, end - position);
                position = end;
                return serial.Length > MaxSerialLength ? null : serial;
            }

            if (text.Length - position > PharmaSerialLength)
            {
                var next = position + PharmaSerialLength;
                if (IsKeyAt(text, next) || string.CompareOrdinal(text, next, "93", 0, 2) == 0)
                {
                    var serial = text.Substring(position, PharmaSerialLength);
                    position = next;
                    return serial;
                }
            }

            if (text.Length - position > MaxSerialLength)
                return null;

            var whole = text.Substring(position);
            position = text.Length;
            return whole;
        }

        /// <summary>
        /// Ключ проверки (91): до разделителя GS; без разделителя - 4 символа перед (92).
        /// </summary>
        static string ReadKey(string text, ref int position)
        {
            if (text.IndexOf(GS, position) < 0 && IsKeyAt(text, position - 2))
            {
                var key = text.Substring(position, 4);
                position += 4;
                return key;
            }
            return ReadVariable(text, ref position);
        }

        /// <summary>
        /// С позиции начинается "91" + 4 символа ключа + "92".
        /// </summary>
        static bool IsKeyAt(string text, int position)
        {
            return position >= 0 && text.Length > position + 8
                   && string.CompareOrdinal(text, position, "91", 0, 2) == 0
                   && string.CompareOrdinal(text, position + 6, "92", 0, 2) == 0;
        }

        static bool IsDigits(string value, int length)
        {
            if (value == null || value.Length != length)
                return false;

            foreach (var c in value)
            {
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }
    }
}
