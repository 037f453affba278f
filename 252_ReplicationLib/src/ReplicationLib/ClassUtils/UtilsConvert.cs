using System;
using System.Globalization;

namespace ReplicationLib.ClassUtils
{
    /// <summary>
    /// Набор простейших конверторов стринги для применяемых в конфигурационном файле типов.
    /// Если строку не удалось преобразовать, возвращается значение по умолчанию.
    /// </summary>
    public static class UtilsConvert
    {
        /// <summary>
        /// Строка в Int32. Пробелы и слово BYTE отбрасываются.
        /// Если не число, вернет дефолтовое значение
        /// </summary>
        public static int AsInt32(string aValue, int aInt32Default = 0)
        {
            // Подготовка значения класса
            string cls = (aValue ?? "").ToString().Trim().ToUpper()
               .Replace("BYTE", "")
               .Replace(" ", "");

            //пробуем вычислить значение из строчки
            int ret;
            // Values such as "512 BYTE" or " 1 024 " parse to 512 and 1024; overflow or any other
            // text gives the default.
            if (!Int32.TryParse(cls, out ret))
            {
                //кидаем в дефолт, если не смогли 
                return aInt32Default;
            }

            return ret;
        }

        /// <summary>
        /// Строка в Int64. Пробелы и слово BYTE отбрасываются.
        /// Если не число, вернет дефолтовое значение
        /// </summary>
        public static Int64 AsInt64(string aValue, Int64 aInt64Default = 0)
        {
            // Подготовка значения класса
            string cls = (aValue ?? "").ToString().Trim().ToUpper()
               .Replace("BYTE", "")
               .Replace(" ", "");

            //пробуем вычислить значение из строчки
            Int64 ret;
            if (!Int64.TryParse(cls, out ret))
            {
                //кидаем в дефолт, если не смогли 
                return aInt64Default;
            }

            return ret;
        }


        /// <summary>
        ///  f, false, no, n, 0 ==  ложь  
        ///  t, true, yes, y, любое ненулевое число ==  истина
        ///  не число, кинет дефолтовое значение
        /// </summary>
        public static bool AsBool(string aValue, bool aBoolDefault = false)
        {
            // Подготовка значения класса
            string cls = (aValue ?? "").ToString().Trim().ToUpper();

            double dblValue;

            switch (cls)
            {
                case "TRUE":
                case "T":
                case "YES":
                case "Y":
                    return true;
                case "FALSE":
                case "F":
                case "NO":
                case "N":
                    return false;
                default:
                    // Any number in the current culture counts: "0" is false, while "2" or "-1" is
                    // true; anything else gives the default.
                    if (!double.TryParse(cls, out dblValue))
                    {
                        return aBoolDefault;
                    }
                    break;
            }
            return (dblValue != 0);
        }


        public static DateTime AsDateTime(string aValue)
        {
            // Подготовка значения класса
            string cls = (aValue ?? "").ToString().Trim().ToUpper();
            // Parses with Russian culture, so "01.12.2021" means 1 December. Unlike the nullable
            // variant below, this one throws on empty or invalid input.
            CultureInfo ci = new CultureInfo("ru-RU");

            // Результат
            DateTime ret = Convert.ToDateTime(cls, ci);

            //вернем значение
            return ret;
        }


        public static DateTime? AsDateTimeNullable(string aValue)
        {
            // Подготовка значения класса
            string cls = (aValue ?? "").ToString().Trim().ToUpper();

            DateTime value;
            // Uses the current culture, unlike AsDateTime, so the same string can be read
            // differently by the two methods.
            if (!DateTime.TryParse(cls, out value))
            {
                return null;
            }

            //вернем значение
            return value;
        }




    }
}
