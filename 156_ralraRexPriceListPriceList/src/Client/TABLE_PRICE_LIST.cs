/*
 * Holds one price-list row for selection and unloading: id, name, store, and selection and
 * unloaded flags. Two static loaders run the same stored procedure with a mode argument, UPDATEPL
 * or EXPORTPL, and map the first result table into instances with SqlLoader. Only ID_PRICE_LIST
 * and NAME carry TableField. The XML and row-item conversions pass on only the id.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.PriceList.PriceList.Client
{
    [Serializable()]
    public class TABLE_PRICE_LIST
    {
        Guid id_price_list;
        [TableField()]
        public Guid ID_PRICE_LIST
        {
            get { return id_price_list; }
            set { id_price_list = value; }
        }
        
        string name;
        [TableField()]
        public String NAME
        {
            get { return name; }
            set { name = value; }
        }

        private int id_store;
        public int ID_STORE
        {
            get
            {
                return id_store;
            }
            set
            {
                id_store = value;
            }
        }

        private bool is_select;
        public bool IS_SELECT
        {
            get
            {
                return is_select;
            }
            set
            {
                is_select = value;
            }
        }

        private bool is_unloaded;
        public bool IS_UNLOADED
        {
            get
            {
                return is_unloaded;
            }
            set
            {
                is_unloaded = value;
            }
        }

        /// <summary>
        /// Only the first table of the returned data set is read. Any further result sets are
        /// ignored.
        /// </summary>
        public static List<TABLE_PRICE_LIST> GetListUpdate()
        {
            var loader = new SqlLoader<TABLE_PRICE_LIST>();
            var ds = new DataService_BL().Execute("EXEC USP_PRICE_LISTS_LOAD 'UPDATEPL'");

            return loader.GetList(ds.Tables[0]);
        }

        public static List<TABLE_PRICE_LIST> GetListExport()
        {
            var loader = new SqlLoader<TABLE_PRICE_LIST>();
            var ds = new DataService_BL().Execute("EXEC USP_PRICE_LISTS_LOAD 'EXPORTPL'");

            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Only the id is written, so the receiver must identify the list by ID_PRICE_LIST alone.
        /// </summary>
        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "ID_PRICE_LIST", this.ID_PRICE_LIST);
        }

        /// <summary>
        /// The row item carries the price-list id as its Guid, with 0 and empty strings in the
        /// other positions.
        /// </summary>
        public DataRowItem ToDataRowItem()
        {
            return new DataRowItem(0, this.ID_PRICE_LIST, String.Empty, String.Empty);
        }
    }
}
