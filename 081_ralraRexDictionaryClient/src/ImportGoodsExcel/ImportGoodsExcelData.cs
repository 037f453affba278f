/*
 * Holds one goods row for import, with every field kept as text, and writes it into an XML
 * element. ImportGoodsExcel_BL.Import calls ToXml once per row to build the batch it passes to the
 * stored procedure. Each property name matches the XML element name it is written under.
 */
using System.Collections.Generic;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.ImportGoodsExcel
{
    public class ImportGoodsExcelData
    {
        private string code;
        public string CODE
        {
            get { return code; }
            set { code = value; }
        }

        private string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        private string producerName;
        public string PRODUCER_NAME
        {
            get { return producerName; }
            set { producerName = value; }
        }

        /// <summary>
        /// Kept as a string; nothing here parses or checks it, so the source text is passed on
        /// unchanged.
        /// </summary>
        private string taxRate;
        public string TAX_RATE
        {
            get { return taxRate; }
            set { taxRate = value; }
        }

        private string baseUnit;
        public string BASE_UNIT
        {
            get { return baseUnit; }
            set { baseUnit = value; }
        }

        private string barcode;
        public string BARCODE
        {
            get { return barcode; }
            set { barcode = value; }
        }

        private string artikul;
        public string ARTIKUL
        {
            get { return artikul; }
            set { artikul = value; }
        }

        /// <summary>
        /// Passes the seven fields to Utils.AddNode under root in a fixed order, using the
        /// upper-case element names. Root is the ITEM node that Import creates for this row.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "CODE", code);
            Utils.AddNode(root, "NAME", name);
            Utils.AddNode(root, "PRODUCER_NAME", producerName);
            Utils.AddNode(root, "TAX_RATE", taxRate);
            Utils.AddNode(root, "BASE_UNIT", baseUnit);
            Utils.AddNode(root, "BARCODE", barcode);
            Utils.AddNode(root, "ARTIKUL", artikul);
        }

    }
}
