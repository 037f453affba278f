/*
 * Holds a document type bound to one collapse operation, identified by the operation's Guid plus
 * the table id, and writes those two identifiers to XML.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System.Xml;

namespace ralraRex.CollapseDb.BusinessObjects
{
    public class COLLAPSE_DB_ITEM_DOC_TYPE : ITableEditorItem
    {
        #region member variable

        private Guid id_collapse_db_global;
        private Int64 id_table;
        private string name;
        private string description;

        #endregion

        public Guid ID_COLLAPSE_DB_GLOBAL
        {
            get { return id_collapse_db_global; }
            set { id_collapse_db_global = value; }
        }

        public Int64 ID_TABLE
        {
            get { return id_table; }
            set { id_table = value; }
        }

        public string NAME
        {
            get { return name; }
            set { name = value; }
        }

        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Passes ID_COLLAPSE_DB_GLOBAL and ID_TABLE to Utils.AddNode under matching names; NAME
        /// and DESCRIPTION are kept in memory but this method does not emit them.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "ID_COLLAPSE_DB_GLOBAL", ID_COLLAPSE_DB_GLOBAL);
            Utils.AddNode(node, "ID_TABLE", ID_TABLE);
        }
    }
}
