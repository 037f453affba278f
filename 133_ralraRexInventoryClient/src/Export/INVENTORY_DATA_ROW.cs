/*
 * Typed row of the inventory export result with six read-write properties, which the exporters
 * read by reflection. ToXml appends the same six values as named child nodes of a given XML node
 * through Utils.AddNode.
 */
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.Export
{
    public class INVENTORY_DATA_ROW
    {
        private string ap_code;
        private string identity_code;
        private string goods_name;
        private decimal quantity_rem;
        private int denominator;
        /// <summary>
        /// Stays DateTime.MinValue when unset, and both exporters treat that value as an empty
        /// date.
        /// </summary>
        private System.DateTime best_before;

        /// <summary>
        /// Node names and order are fixed here and do not depend on the order in which reflection
        /// returns the properties.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "AP_CODE", AP_CODE);
            Utils.AddNode(root, "IDENTITY_CODE", IDENTITY_CODE);
            Utils.AddNode(root, "GOODS_NAME", GOODS_NAME);
            Utils.AddNode(root, "QUANTITY_REM", QUANTITY_REM);
            Utils.AddNode(root, "DENOMINATOR", DENOMINATOR);
            Utils.AddNode(root, "BEST_BEFORE", BEST_BEFORE);
        }

        public string AP_CODE
        {
            get { return this.ap_code; }
            set { this.ap_code = value; }
        }

        public string IDENTITY_CODE
        {
            get { return this.identity_code; }
            set { this.identity_code = value; }
        }

        public decimal QUANTITY_REM
        {
            get { return this.quantity_rem; }
            set { this.quantity_rem = value; }
        }

        public string GOODS_NAME
        {
            get { return this.goods_name; }
            set { this.goods_name = value; }
        }

        public int DENOMINATOR
        {
            get { return this.denominator; }
            set { this.denominator = value; }
        }

        public System.DateTime BEST_BEFORE
        {
            get { return this.best_before; }
            set { this.best_before = value; }
        }
    }
}
