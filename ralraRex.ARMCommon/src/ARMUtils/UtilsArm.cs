using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ralraRex.ARMUtils
{
    /// <summary>
    /// Общие функции рабочего места кассира: окна сообщений, округление денежных сумм, даты,
    /// перенос строк чека, коды маркировки.
    /// </summary>
    public static class UtilsArm
    {
        private const string CaptionInformation = "Информация";
        private const string CaptionWarning = "Внимание";
        private const string CaptionError = "Ошибка";
        private const string CaptionQuestion = "Вопрос";

        public static DialogResult ShowMessageInformationOK(string message)
        {
            return MessageBox.Show(message, CaptionInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowMessageExclamationOK(string message)
        {
            return MessageBox.Show(message, CaptionWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ShowMessageExclamationOK(string message, string caption)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ShowMessageExclamationOKCancel(string message)
        {
            return MessageBox.Show(message, CaptionWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ShowMessageErrorOK(string message)
        {
            return MessageBox.Show(message, CaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowMessageQuestionYesNo(string message)
        {
            return MessageBox.Show(message, CaptionQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static DialogResult ShowMessageQuestionYesNoCancel(string message)
        {
            return MessageBox.Show(message, CaptionQuestion, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Сообщение об ошибке со всеми вложенными исключениями.
        /// </summary>
        public static void ShowExceptionFull(Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (text.Length > 0)
                    text.AppendLine().AppendLine("----");
                text.Append(e.Message);
            }
            ShowMessageErrorOK(text.ToString());
        }

        /// <summary>
        /// Денежное округление до копеек (половина — от нуля).
        /// </summary>
        public static decimal Round(decimal value)
        {
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Округление до копеек вниз (к меньшему).
        /// </summary>
        public static decimal RoundDown(decimal value)
        {
            return Math.Floor(value * 100m) / 100m;
        }

        /// <summary>
        /// Начало суток: 00:00:00.
        /// </summary>
        public static DateTime GetDateWithMinTime(DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// Конец суток: 23:59:59.
        /// </summary>
        public static DateTime GetDateWithMaxTime(DateTime date)
        {
            return date.Date.AddDays(1).AddSeconds(-1);
        }

        /// <summary>
        /// Масштаб экрана относительно 96 точек на дюйм.
        /// </summary>
        public static float GetScalingFactor()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiX / 96f;
            }
        }

        /// <summary>
        /// Делит строку на части не длиннее width символов; с wordWrap перенос идёт по пробелам, а
        /// слово длиннее строки режется.
        /// </summary>
        public static IEnumerable<string> Splice(string text, int width, bool wordWrap)
        {
            if (string.IsNullOrEmpty(text))
            {
                yield return string.Empty;
                yield break;
            }
            if (!wordWrap)
            {
                for (int i = 0; i < text.Length; i += width)
                    yield return text.Substring(i, Math.Min(width, text.Length - i));
                yield break;
            }

            StringBuilder line = new StringBuilder();
            foreach (string word in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string rest = word;
                while (rest.Length > 0)
                {
                    int free = line.Length == 0 ? width : width - line.Length - 1;
                    if (rest.Length <= free)
                    {
                        if (line.Length > 0)
                            line.Append(' ');
                        line.Append(rest);
                        rest = string.Empty;
                    }
                    else if (line.Length > 0)
                    {
                        yield return line.ToString();
                        line.Clear();
                    }
                    else
                    {
                        yield return rest.Substring(0, width);
                        rest = rest.Substring(width);
                    }
                }
            }
            if (line.Length > 0)
                yield return line.ToString();
        }

        /// <summary>
        /// Проверка контрольной цифры EAN-13.
        /// </summary>
        public static bool ValidateEan13Crc(string code)
        {
            if (code == null || code.Length != 13)
                return false;
            int sum = 0;
            for (int i = 0; i < 12; i++)
            {
                if (!char.IsDigit(code[i]))
                    return false;
                sum += (code[i] - '0') * (i % 2 == 0 ? 1 : 3);
            }
            return char.IsDigit(code[12]) && (10 - sum % 10) % 10 == code[12] - '0';
        }

        /// <summary>
        /// Код товара для ФН (тег 1162) из GTIN и серийного номера КИЗ: "444D", GTIN в 12
        /// шестнадцатеричных цифрах, серийный номер в кодах символов.
        /// </summary>
        public static byte[] ConvertGtin(string gtin, string serial)
        {
            long number;
            string serialHex = string.IsNullOrEmpty(serial)
                ? string.Empty
                : BitConverter.ToString(Encoding.Default.GetBytes(serial)).Replace("-", string.Empty);
            if (!long.TryParse(gtin, out number) || serialHex.Length == 0)
                throw new ArgumentException(string.Format("Не удалось преобразовать значение {0} в формат GTIN", gtin));

            string gtinHex = number.ToString("X12");
            if ((gtinHex.Length + serialHex.Length) % 2 == 1)
                gtinHex = "0" + gtinHex;
            return HexToBytes("444D" + gtinHex + serialHex);
        }

        /// <summary>
        /// Штрихкод EAN как число в 6 байтах, старший байт первым (значение кода товара ФН).
        /// </summary>
        public static byte[] ConvertGtinFromBarcode(string barcode)
        {
            long number;
            if (!long.TryParse(barcode, out number))
                throw new ArgumentException(string.Format("Не удалось преобразовать значение {0} в формат GTIN", barcode));
            return HexToBytes(number.ToString("X12"));
        }

        private static byte[] HexToBytes(string hex)
        {
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return result;
        }
    }
}
