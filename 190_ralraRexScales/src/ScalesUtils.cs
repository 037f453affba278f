using System;

namespace ralraRex.Scales
{
    /// <summary>
    /// Вспомогательный класс работы со штрих-кодами весового товара
    /// </summary>
    public static class ScalesUtils
    {
        /// <summary>
        /// Префикс штриход весового товара
        /// </summary>
        public static int BC_PREFIX = 23;

        /// <summary>
        /// Максимальное количество кнопок горячего вызова
        /// </summary>
        public static int MAX_HOT_KEY_COUNT = 90;

        /// <summary>
        /// Конвертирует штрих-код: PPGGGGGXXXXX -> PPGGGGGXXXXXC
        /// Где
        /// PP - префикс штрих-кода весового товара. 23
        /// GGGGG - код товара из гидры (маленькие, например, 3043)
        /// XXXXX - код товара в весах (место, цена). Задается значением, например, в текущем поле.
        /// C - контрольная сумма
        /// </summary>
        /// <param name="code">Код товара в базе</param>
        /// <returns></returns>
        public static string GetZeroBarcode(int code)
        {
            // Builds 2 + 5 + 5 = 12 digits, for example code 3043 gives "230304300000". A negative
            // code or one over 99999 breaks that length, and the checksum then reads the wrong
            // digits or fails.
            return CalculateCheckSum(String.Format("{0}{1}00000", BC_PREFIX, code.ToString("D5")));
        }

        /// <summary>
        /// Подсчитывает контрольную сумму для первых 12 цифр штриход
        /// </summary>
        /// <param name="barcode12">Первые 12 цифр штрих-кода</param>
        /// <returns></returns>
        private static string CalculateCheckSum(string barcode12)
        {
            int sum = 0;
            // i counts from 1, so digits in even positions carry weight 3. For "230304300000" the
            // sum is 2+9+0+9+0+12 = 32 and the check digit is 8.
            for (int i = 1; i <= 12; i++)
            {
                // Any non-digit character makes int.Parse throw a FormatException.
                int digit = int.Parse(barcode12[i - 1].ToString());
                sum += digit * (i % 2 == 0 ? 3 : 1); 
            }
            int cs = 10 - sum % 10;
            // A sum that is a multiple of 10 would give 10, which is folded to the single digit 0.
            if (cs == 10)
            {
                cs = 0;
            }
            return barcode12 + Convert.ToString(cs);
        }
    }
}
