/*
 * Holds one document type row and loads the full list of them from a stored procedure. The
 * procedure's first result table is handed to SqlLoader to build the objects, and each object can
 * write its type into an XML node.
 */
namespace ralraRex.Dictionary.Client
{
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using System.Collections.Generic;
    using System.Data;
    using System.Xml;

    public class TABLE_DATA
    {
        private string type;
        private string description;
        private bool is_select;

        [TableField]
        public string TYPE
        {
            get { return type; }
            set { type = value; }
        }

        [TableField]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Unlike TYPE and DESCRIPTION, this property has no TableField attribute.
        /// </summary>
        public bool IS_SELECT
        {
            get { return is_select; }
            set { is_select = value; }
        }

        public static List<TABLE_DATA> GetList()
        {
            DataService_BL service = new DataService_BL();
            SqlLoader<TABLE_DATA> loader = new SqlLoader<TABLE_DATA>();
            DataSet ds = service.Execute("EXEC USP_DOCUMENT_VED_DOC_TYPE");
            // Only the first table of the returned DataSet is read.
            return loader.GetList(ds.Tables[0]);
        }

        public void ToXml(XmlNode root)
        {
            // Only the type is written, as a DOC_TYPE child of the root; the description and
            // selection flag are left out.
            Utils.AddNode(root, "DOC_TYPE", this.type);
        }

    }
}
