/*
 * Converts the holiday and weekend day lists to and from the XML string kept in the option value.
 * Serialize writes a root XML element with a HOLIDAYS and a WEEKENDS section of DATE elements, and
 * Deserialize reads the same paths back, so both sides depend on the shared DateFormat and element
 * names. A round trip drops the time of day, removes repeated days and sorts the lists, so the
 * loaded lists can differ from the saved ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace ralraRex.CommonEx.SysOptions
{
    /// <summary>
    /// Праздничные и выходные дни (константа HOLIDAYS_AND_WEEKENDS), по которым считаются
    /// банковские дни отсрочки.
    /// </summary>
    [Serializable]
    public class HolidaysAndWeekendsConfiguration
    {
        /// <summary>
        /// Both Write and Read use this format, so changing it makes values stored in the old
        /// format fail in ParseExact.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        public HolidaysAndWeekendsConfiguration()
        {
            // Both lists start empty rather than null, so a new instance serializes to empty
            // sections.
            Holidays = new List<DateTime>();
            Weekends = new List<DateTime>();
        }

        public List<DateTime> Holidays { get; set; }

        public List<DateTime> Weekends { get; set; }

        /// <summary>
        /// &lt;XML&gt;&lt;HOLIDAYS&gt;&lt;DATE&gt;...&lt;/DATE&gt;&lt;/HOLIDAYS&gt;&lt;WEEKENDS&gt;...&lt;/WEEKENDS&gt;&lt;/XML&gt;,
        /// даты по возрастанию без времени.
        /// </summary>
        public static string Serialize(HolidaysAndWeekendsConfiguration configuration)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("XML"));
            Write(root.AppendChild(doc.CreateElement("HOLIDAYS")), configuration.Holidays);
            Write(root.AppendChild(doc.CreateElement("WEEKENDS")), configuration.Weekends);
            return doc.OuterXml;
        }

        private static void Write(XmlNode parent, IEnumerable<DateTime> dates)
        {
            // Times are cut to the day first, so the same day given once with a time and once
            // without is written once, and days come out in ascending order.
            foreach (DateTime date in dates.Select(d => d.Date).Distinct().OrderBy(d => d))
                parent.AppendChild(parent.OwnerDocument.CreateElement("DATE")).InnerText = date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>Настройка из значения константы; пустое значение - пустые списки.</summary>
        public static HolidaysAndWeekendsConfiguration Deserialize(string value)
        {
            HolidaysAndWeekendsConfiguration configuration = new HolidaysAndWeekendsConfiguration();
            // A null or empty value gives empty lists, never null ones.
            if (string.IsNullOrEmpty(value))
                return configuration;
            XmlDocument doc = new XmlDocument();
            // Malformed text throws XmlException here; a missing section just yields an empty node
            // list and an empty date list.
            doc.LoadXml(value);
            configuration.Holidays = Read(doc.SelectNodes("XML/HOLIDAYS/DATE"));
            configuration.Weekends = Read(doc.SelectNodes("XML/WEEKENDS/DATE"));
            return configuration;
        }

        private static List<DateTime> Read(XmlNodeList nodes)
        {
            List<DateTime> dates = new List<DateTime>();
            foreach (XmlNode node in nodes)
                dates.Add(DateTime.ParseExact(node.InnerText, DateFormat, CultureInfo.InvariantCulture));
            return dates;
        }
    }
}
