/*
 * Holds a time of day that can be switched off, stored through XmlProperty-named values; each
 * setter clamps its part into range, so Time can always build a valid TimeSpan.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Время суток (часы, минуты, секунды), которое можно выключить; хранится в константе как XML.
    /// </summary>
    [Serializable]
    public class TimeSettings
    {
        private int hours;
        private int minutes;
        private int seconds;

        [XmlProperty("ENABLED")]
        public bool Enabled { get; set; }

        [XmlProperty("HOURS")]
        public int Hours
        {
            get { return hours; }
            // Values out of range are clamped, not rejected: 25 becomes 23 and -4 becomes 0.
            set { hours = Math.Max(0, Math.Min(23, value)); }
        }

        [XmlProperty("MINUTES")]
        public int Minutes
        {
            get { return minutes; }
            set { minutes = Math.Max(0, Math.Min(59, value)); }
        }

        [XmlProperty("SECONDS")]
        public int Seconds
        {
            get { return seconds; }
            set { seconds = Math.Max(0, Math.Min(59, value)); }
        }

        /// <summary>
        /// Время дня; null, если выключено.
        /// </summary>
        public TimeSpan? Time
        {
            // When disabled this is null even if parts are set; hours 7, minutes 30, seconds 0
            // give 07:30:00.
            get { return Enabled ? new TimeSpan(hours, minutes, seconds) : (TimeSpan?)null; }
        }
    }
}
