/*
 * Holds the header of one price-list unload and its item records, with header fields read from the
 * current row of a SQL data reader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;

namespace ralraRex.PriceList.PriceList.BusinessObjects
{
    public class PRICE_LIST_UNLOAD
    {
        /// <summary>
        /// Starts as an empty list, so ITEMS is not null unless a caller assigns null through the
        /// setter.
        /// </summary>
        private List<PRICE_LIST_ITEM_UNLOAD> items = new List<PRICE_LIST_ITEM_UNLOAD>();

        public string NAME_UNLOAD { get; set; }

        public string ACCESS_POINT { get; set; }

        public DateTime DATE_CREATE { get; set; }

        public Guid ID_PRICE_LIST { get; set; }

        public int COUNT_ITEMS { get; set; }

        public List<PRICE_LIST_ITEM_UNLOAD> ITEMS
        {
            get { return this.items; }
            set { this.items = value; }
        }

        /// <summary>
        /// Fills only the header fields from the reader's current row. The caller must already have
        /// called Read. ITEMS is left as it is, so COUNT_ITEMS comes from the column and may differ
        /// from ITEMS.Count.
        /// </summary>
        public void FromDataReader(SqlDataReader reader)
        {
            this.ID_PRICE_LIST = Utils.GetGuid(reader["ID_PRICE_LIST"]);
            this.DATE_CREATE = Utils.GetDate(reader["DATE_CREATE"]);
            this.ACCESS_POINT = Utils.GetString(reader["ACCESS_POINT"]);
            this.NAME_UNLOAD = Utils.GetString(reader["NAME_UNLOAD"]);
            this.COUNT_ITEMS = Utils.GetInt(reader["COUNT_ITEMS"]);
        }
    }
}
