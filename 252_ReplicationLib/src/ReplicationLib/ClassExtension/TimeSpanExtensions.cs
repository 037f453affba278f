using System;


namespace ReplicationLib.ClassExtension
{
    /// <summary>
    /// Методы расширения
    /// http://msdn.microsoft.com/ru-ru/library/bb383977.aspx
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Представление как интервал времени
        /// </summary>
        public static string ToStringAsInterval(this TimeSpan ts)
        {
            //Формат 00:00:00.000 или d.00:00:00.000
            var value = $"{((ts.Days > 0) ? $"{ts.Days}." : "")}{ts.Hours:D2}:{ts.Minutes:D2}:{ts.Seconds:D2}.{ts.Milliseconds:D3}";
            // The day prefix appears only when Days > 0; hours wrap at 24, so 25 hours shows as
            // "1.01:00:00.000". For negative spans the day prefix is dropped and the other parts
            // come out with minus signs.
            return value;
        }

        /// <summary>
        /// Представление как интервал времени, от базы 1900-01-01 00:00:00.000
        /// </summary>
        public static string ToStringAsInterval(this TimeSpan ts, DateTime aDateTime)
        {
            // The ts argument is ignored; only aDateTime minus 1900-01-01 is formatted.
            TimeSpan dt = aDateTime - new DateTime(1900, 1, 1, 0, 0, 0);
            return ToStringAsInterval(dt);
        }
    }
}
