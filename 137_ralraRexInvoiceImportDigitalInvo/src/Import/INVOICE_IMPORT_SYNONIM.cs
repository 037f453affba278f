/*
 * Holds one synonym rule, made of a word, its replacement and flags for regex matching and
 * exclusion, and writes it as child nodes of an XML element.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    public class INVOICE_IMPORT_SYNONIM
    {
        public System.Guid ID_INVOICE_IMPORT_SYNONIMS { get { return id_invoice_import_synonims; } set { id_invoice_import_synonims = value; } }
        public string WORD { get { return word; } set { word = value; } }
        public bool USE_REGEX { get { return use_regex; } set { use_regex = value; } }
        public string SYNONIM { get { return synonim; } set { synonim = value; } }
        public bool IS_EXCLUSION { get { return is_exclusion; } set { is_exclusion = value; } }

        /// <summary>
        /// Writes all five fields without conditions, in an order unlike the property order:
        /// SYNONIM comes before USE_REGEX.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            root.AddNode("ID_INVOICE_IMPORT_SYNONIMS", ID_INVOICE_IMPORT_SYNONIMS);
            root.AddNode("WORD", WORD);
            root.AddNode("SYNONIM", SYNONIM);
            root.AddNode("USE_REGEX", USE_REGEX);
            root.AddNode("IS_EXCLUSION", IS_EXCLUSION);
        }

        /// <summary>
        /// The defaults are an empty Guid, empty strings and false, so ToXml on a fresh instance
        /// still emits every node.
        /// </summary>
        private System.Guid id_invoice_import_synonims = System.Guid.Empty;
        private string word = "";
        private bool use_regex = false;
        private string synonim = "";
        private bool is_exclusion = false;
    }
}
