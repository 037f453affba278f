/*
 * Holds two day counts for the preferential-prescription reserve and converts them to and from XML
 * with a root element named XML holding RESERVE and DELAY. LoadFromDb reads one stored option
 * value and parses it with Deserialize, which reads the element names ToXml writes.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.SysOptions
{
    /// <summary>
    /// Сроки резерва по льготным рецептам (константа вида LgotaReserveDays): сколько дней держать
    /// резерв и через сколько дней после срока его снимать.
    /// </summary>
    [Serializable]
    public class LgotaReserveConfiguration
    {
        public LgotaReserveConfiguration()
        {
        }

        public LgotaReserveConfiguration(int reserve, int delay)
        {
            Reserve = reserve;
            Delay = delay;
        }

        public int Reserve { get; set; }

        public int Delay { get; set; }

        public XmlDocument ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("XML"));
            Utils.AddNode(root, "RESERVE", Reserve);
            Utils.AddNode(root, "DELAY", Delay);
            return doc;
        }

        public static LgotaReserveConfiguration Deserialize(string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(value);
            // Deserialize expects the root element to be named XML, as ToXml creates it.
            XmlNode root = doc.SelectSingleNode("XML");
            return new LgotaReserveConfiguration(Utils.GetInt(root, "RESERVE"), Utils.GetInt(root, "DELAY"));
        }

        /// <summary>
        /// Настройка из константы вида LgotaReserveDays; null - константы нет или она пуста.
        /// </summary>
        public static LgotaReserveConfiguration LoadFromDb()
        {
            // LIKE with the surrounding % matches any option whose XML_DATA contains
            // LgotaReserveDays anywhere in its text.
            object value = CustomDataService.ExecText(
                "SELECT TOP 1 VALUE FROM dbo.SYS_OPTION WHERE XML_DATA LIKE @TYPE",
                CustomDataService.CreateSqlParameter("@TYPE", System.Data.SqlDbType.VarChar, "%LgotaReserveDays%")).AsScalar();
            // A missing row, a DBNull or a non-string value all become null here, so no parse is
            // attempted.
            string text = value as string;
            return string.IsNullOrEmpty(text) ? null : Deserialize(text);
        }
    }
}
