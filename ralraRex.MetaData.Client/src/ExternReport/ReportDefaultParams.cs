/*
 * Default print parameters of a report form and their XML form. ToXml writes the three values
 * under an XML root; FromXml reads them back and falls back to defaults.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.ExternReport
{
    /// <summary>
    /// Параметры печатной формы по умолчанию (XML: IS_SHOW_PREVIEW, HEADER_TEXT,
    /// NUMBER_OF_COPIES).
    /// </summary>
    [Serializable]
    public class ReportDefaultParams : IReportParams
    {
        public bool IsShowPreview { get; set; }

        public string HeaderText { get; set; }

        /// <summary>
        /// One copy unless the XML asks for more.
        /// </summary>
        public short NumberOfCopies { get; set; } = 1;

        /// <summary>Параметры из XML; пусто - параметры по умолчанию.</summary>
        public static ReportDefaultParams FromXml(string xml)
        {
            ReportDefaultParams result = new ReportDefaultParams();
            // Null or empty text gives preview off, no header and one copy.
            if (string.IsNullOrEmpty(xml))
                return result;
            XmlDocument doc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities named in the
            // text.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            XmlNode root = doc.DocumentElement;
            result.IsShowPreview = root.GetBool("IS_SHOW_PREVIEW");
            result.HeaderText = root.GetString("HEADER_TEXT");
            short copies = root.GetShort("NUMBER_OF_COPIES");
            // Zero or negative copy counts become one: 0 gives 1, 3 gives 3.
            result.NumberOfCopies = copies > 0 ? copies : (short)1;
            return result;
        }

        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AddNode("XML");
            root.AddNode("IS_SHOW_PREVIEW", IsShowPreview);
            root.AddNode("HEADER_TEXT", HeaderText);
            root.AddNode("NUMBER_OF_COPIES", NumberOfCopies);
            return doc.OuterXml;
        }
    }
}
