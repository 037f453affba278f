/*
 * Parameter item for export-document-list sessions, holding a document type and a document id. Its
 * XML layout of DOC_TYPE and DOC_ID nodes is the same as DocListRequestParam, but the collection
 * only accepts items of its own class, so the two cannot be mixed in one session.
 */
using System;
using System.Xml;
using System.Text;
using ralraRex.MetaData.Core;


namespace ReplicationShared.Exchangers.DbRevision
{
    public class ExportDocListRequestParam : ICrcExchangeParamItem
    {
        private string doc_type;
        private Guid doc_id;

        public string DOC_TYPE
        {
            get { return this.doc_type; }
            set { this.doc_type = value; }
        }

        public Guid DOC_ID
        {
            get { return this.doc_id; }
            set { this.doc_id = value; }
        }

        #region ICrcExchangeParamItem Members

        public void ToXml(XmlNode root)
        {
            root.AddNode("DOC_TYPE", this.doc_type);
            root.AddNode("DOC_ID", this.doc_id);
        }

        public void FromXml(XmlNode node)
        {
            this.doc_type = node.GetString("DOC_TYPE");
            // Reads back exactly the two nodes ToXml writes; other child nodes are ignored.
            this.doc_id = node.GetGuid("DOC_ID");
        }

        #endregion
    }
}
