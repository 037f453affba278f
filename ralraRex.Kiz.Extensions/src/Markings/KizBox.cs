/*
 * Holds one entry of a box being unpacked: the nested code expected from registry data and the
 * code actually scanned, with its nesting LEVEL. The copy constructor and ToXml list the
 * properties by hand, so a new property must be added to each of them where it should be copied or
 * sent.
 */
using System;
using System.Xml;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Короб (SSCC) в документе расформирования: код по сведениям ГИС и фактически отсканированный код.
    /// </summary>
    [Serializable]
    public class KizBox
    {
        public KizBox()
        {
        }

        /// <summary>Копия короба.</summary>
        public KizBox(KizBox source)
        {
            // A null source leaves every property at its default (Guid.Empty, null, false, 0)
            // rather than throwing.
            if (source == null)
                return;

            // Every property is a value type or a string, so the copy shares no mutable state with
            // its source.
            ID_DOCUMENT_ITEM = source.ID_DOCUMENT_ITEM;
            ID_DOCUMENT_KIZ = source.ID_DOCUMENT_KIZ;
            ID_KIZ_INFO = source.ID_KIZ_INFO;
            ID_KIZ_REAL = source.ID_KIZ_REAL;
            GTIN_SGTIN_INFO = source.GTIN_SGTIN_INFO;
            GTIN_SGTIN_REAL = source.GTIN_SGTIN_REAL;
            BARCODE_REAL = source.BARCODE_REAL;
            IS_SSCC_REAL = source.IS_SSCC_REAL;
            LEVEL = source.LEVEL;
        }

        public Guid ID_DOCUMENT_ITEM { get; set; }

        /// <summary>КИЗ позиции (короб), к которому относится строка.</summary>
        public Guid ID_DOCUMENT_KIZ { get; set; }

        /// <summary>Вложение по сведениям ГИС.</summary>
        public Guid ID_KIZ_INFO { get; set; }

        /// <summary>Фактически отсканированное вложение.</summary>
        public Guid ID_KIZ_REAL { get; set; }

        [Grid(Caption = "КИЗ в коробе")]
        public string GTIN_SGTIN_INFO { get; set; }

        [Grid(Caption = "Отсканированный КИЗ")]
        public string GTIN_SGTIN_REAL { get; set; }

        public string BARCODE_REAL { get; set; }

        public bool IS_SSCC_REAL { get; set; }

        /// <summary>Уровень вложенности (0 - непосредственно в коробе).</summary>
        public int LEVEL { get; set; }

        /// <summary>
        /// Each value is passed to Kz.Xml.AddNode under node, in this order, with an element name
        /// equal to its property name.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            Kz.Xml.AddNode(node, "ID_DOCUMENT_ITEM", ID_DOCUMENT_ITEM);
            Kz.Xml.AddNode(node, "ID_DOCUMENT_KIZ", ID_DOCUMENT_KIZ);
            Kz.Xml.AddNode(node, "ID_KIZ_INFO", ID_KIZ_INFO);
            Kz.Xml.AddNode(node, "ID_KIZ_REAL", ID_KIZ_REAL);
            Kz.Xml.AddNode(node, "GTIN_SGTIN_REAL", GTIN_SGTIN_REAL);
            Kz.Xml.AddNode(node, "BARCODE_REAL", BARCODE_REAL);
            Kz.Xml.AddNode(node, "IS_SSCC_REAL", IS_SSCC_REAL);
            Kz.Xml.AddNode(node, "LEVEL", LEVEL);
        }
    }
}
