/*
 * Holds one conformity certificate linked to its series by ID_SERIES_GLOBAL, with key and mapped
 * columns marked by the table attributes. DateTime.MinValue in either date means "not set".
 * IsValidOn treats such a date as open-ended, and ToXml omits it.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.Series.New.BusinessObject
{
    /// <summary>
    /// Сертификат соответствия серии (таблица CERTIFICATE).
    /// </summary>
    [Serializable]
    public class CERTIFICATE
    {
        [TableKeyField]
        public Guid ID_CERTIFICATE_GLOBAL { get; set; }

        [TableField]
        public Guid ID_SERIES_GLOBAL { get; set; }

        [TableField]
        public string CERT_NUMBER { get; set; }

        [TableField]
        public DateTime CERT_DATE { get; set; }

        [TableField]
        public DateTime CERT_END_DATE { get; set; }

        /// <summary>Кто выдал сертификат.</summary>
        [TableField]
        public string ISSUED_BY { get; set; }

        /// <summary>Владелец (держатель) сертификата.</summary>
        [TableField]
        public string CERT_OWN { get; set; }

        /// <summary>Сертификат действует на дату date (без даты окончания - бессрочно).</summary>
        public bool IsValidOn(DateTime date)
        {
            // Only calendar days are compared, and both ends are inclusive. A certificate is still
            // valid on the day it ends.
            return (CERT_DATE == DateTime.MinValue || CERT_DATE.Date <= date.Date)
                   && (CERT_END_DATE == DateTime.MinValue || CERT_END_DATE.Date >= date.Date);
        }

        public void ToXml(XmlDocument doc, XmlNode root)
        {
            // Each certificate becomes its own CERTIFICATE element under root. ID_SERIES_GLOBAL is
            // not written, since the enclosing series carries it.
            XmlNode node = root.AppendChild(doc.CreateElement("CERTIFICATE"));
            if (ID_CERTIFICATE_GLOBAL != Guid.Empty)
                Utils.AddNode(node, "ID_CERTIFICATE_GLOBAL", ID_CERTIFICATE_GLOBAL);
            // Text fields are always passed to AddNode, even when null.
            Utils.AddNode(node, "CERT_NUMBER", CERT_NUMBER);
            if (CERT_DATE != DateTime.MinValue)
                Utils.AddNode(node, "CERT_DATE", CERT_DATE);
            if (CERT_END_DATE != DateTime.MinValue)
                Utils.AddNode(node, "CERT_END_DATE", CERT_END_DATE);
            Utils.AddNode(node, "ISSUED_BY", ISSUED_BY);
            Utils.AddNode(node, "CERT_OWN", CERT_OWN);
        }
    }
}
