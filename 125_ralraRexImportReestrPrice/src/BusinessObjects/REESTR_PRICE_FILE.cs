/*
 * Holds one registry price file: its creation date, a declared item count and a list of
 * REESTR_PRICE_ITEM records; ToXml writes only the two scalar values.
 */
namespace ralraRex.ImportReestrPrice.BusinessObjects
{
    using ralraRex.MetaData.Core;
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class REESTR_PRICE_FILE
    {
        private System.DateTime date_created;
        private List<REESTR_PRICE_ITEM> items = new List<REESTR_PRICE_ITEM>();
        /// <summary>
        /// Set independently of the list; nothing here keeps it equal to Items.Count.
        /// </summary>
        private long items_count;

        public List<REESTR_PRICE_ITEM> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
            }
        }

        public System.DateTime DATE_CREATED
        {
            get
            {
                return this.date_created;
            }
            set
            {
                this.date_created = value;
            }
        }

        public long ITEMS_COUNT
        {
            get
            {
                return this.items_count;
            }
            set
            {
                this.items_count = value;
            }
        }

        /// <summary>
        /// Items are not written; root receives only the date and the count, through Utils.AddNode.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "DATE_CREATED", this.date_created);
            Utils.AddNode(root, "ITEMS_COUNT", this.items_count);
        }
    }
}
