/*
 * Static helpers for the Windows Forms client: text measuring, enum display names from
 * [Description] attributes, message-pumping waits and elapsed-time formatting. The helpers share
 * no state and can be called in any order. The enum helpers look up each value's name as a field
 * by reflection and fall back to the bare name when the field has no attribute. The wait helpers
 * keep the UI thread responsive by calling Application.DoEvents instead of sleeping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ralraRex.QueryExecutor
{
    /// <summary>
    /// Вспомогательные методы
    /// </summary>
    public static class QueryExecutorUtils
    {
        /// <summary>
        /// Возвращает ширину строки в пикселах
        /// </summary>
        public static int GetTextWidth(string text, Font font)
        {
            //формируем графический объект для расчета
            using (var image = new Bitmap(10, 10))
            using (var g = Graphics.FromImage(image))
                return (int)g.MeasureString("W" + text, font).Width;
        }
        /// <summary>
        /// Возвращает описания значений перечисления [Description]
        /// </summary>
        public static string[] GetEnumDescriptions(Type type)
        {
            // Only enum types are accepted, because the fields read below exist only on enums.
            if (!type.IsEnum)
                throw new InvalidOperationException();
            // Descriptions come back in the same order as Enum.GetNames, so index i of the result
            // matches name i.
            string[] names = Enum.GetNames(type);
            string[] descriptions = new string[names.Length];
            int i = 0;
            foreach (string name in names)
            {
                FieldInfo field = type.GetField(name.Trim());
                DescriptionAttribute attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                descriptions[i++] = attr == null ? name : attr.Description;
            }
            return descriptions;
        }
        /// <summary>
        /// Возвращает описание значения перечисления [Description]
        /// </summary>
        public static string GetEnumDescription(Enum obj)
        {
            Type type = obj.GetType();
            // A combined flags value formats as comma-separated names, for example
            // QueryLogMode.Save | QueryLogMode.Exec gives "Save, Exec". Each part is then
            // described separately.
            string[] names = obj.ToString().Split(',');
            StringBuilder result = new StringBuilder();
            foreach (string name in names)
            {
                // Trim removes the space left after the comma split, so the second part " Exec"
                // resolves to the field Exec.
                FieldInfo field = type.GetField(name.Trim());
                DescriptionAttribute attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (result.Length > 0)
                    result.Append(", ");
                // The result for the example is "Сохранение, Выполнение". Parts are joined with ",
                // ", and no separator is placed before the first part.
                result.Append(attr == null ? name : attr.Description);
            }
            return result.ToString();
        }
        /// <summary>
        /// Ждет освобождения очереди сообщений
        /// </summary>
        public static void Wait()
        {
            // With zero milliseconds the overload pumps pending window messages once and returns
            // at once.
            Wait(0);
        }
        /// <summary>
        /// Приостанавливает текущую нить (Thread) на определённое время
        /// </summary>
        public static void Wait(int milliseconds)
        {
            // Messages are pumped at least once, even when no delay is requested.
            Application.DoEvents();
            if (milliseconds < 1)
                return;
            DateTime since = DateTime.Now;
            // This loop busy-waits and pumps messages on every pass, so the UI keeps repainting,
            // but the thread stays busy for the whole interval.
            while (DateTime.Now.Subtract(since).TotalMilliseconds < milliseconds)
                Application.DoEvents();
        }
        /// <summary>
        /// Возвращает интервал времени в формате [hh:mm:ss/fff]
        /// </summary>
        public static string GetDuration(DateTime dateFrom, DateTime dateTo)
        {
            // An unset (MinValue) endpoint gives an empty string instead of a meaningless span.
            if (dateFrom == DateTime.MinValue || dateTo == DateTime.MinValue)
                return "";
            //
            string pad = null;
            StringBuilder result = new StringBuilder();
            // This delegate is only invoked synchronously, and no thread is started. It returns
            // its output through the captured variable pad, which the next AppendFormat reads.
            ParameterizedThreadStart trim = parameter => {
                object[] parameters = (object[])parameter;
                string s = ((string)parameters[0]).Trim();
                int c = (int)parameters[1];
                if (s.Length >= c)
                {
                    // A value that already has c or more digits is kept as it is, so hours of 100
                    // or more show in full.
                    pad = s;
                    return;
                }
                StringBuilder b = new StringBuilder();
                for (int i = 0; i < c; i++)
                    b.Append('0');
                // Prefixing c zeros and keeping the last c characters left-pads the value. For
                // example, "4" with c = 3 becomes "0004" and then "004".
                s = b + s;
                pad = s.Substring(s.Length - c);
            };
            //
            long ts = (long)dateTo.Subtract(dateFrom).TotalMilliseconds;
            // Worked example: a span of 3723004 ms gives th = 1, formatted as "01".
            long th = ts / (60 * 60 * 1000);
            trim.Invoke(new object[] { th.ToString(), 2 });
            result.AppendFormat("{0}:", pad);
            // For the example, (3723004 - 3600000) / 60000 = 2, which gives "02".
            long tm = (ts - (60 * 60 * 1000) * th) / (60 * 1000);
            trim.Invoke(new object[] { tm.ToString(), 2 });
			result.AppendFormat("{0}:", pad);
            // For the example, (123004 - 120000) / 1000 = 3, which gives "03".
            long tt = (ts - (60 * 60 * 1000) * th - (60 * 1000) * tm) / 1000;
            trim.Invoke(new object[] { tt.ToString(), 2 });
			result.AppendFormat("{0}.", pad);
            // The remainder is the milliseconds, 4 in the example. It is padded to three digits,
            // so the result is "01:02:03.004".
            ts = ts - (60 * 60 * 1000) * th - (60 * 1000) * tm - 1000 * tt;
            trim.Invoke(new object[] { ts.ToString(), 3 });
			result.AppendFormat("{0}", pad);
			return result.ToString();
        }
    }
}
