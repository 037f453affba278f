/*
 * Parameter item for checksum-list sessions that carries a single document type, written to and
 * read from a DOC_TYPE child node.
 */
using System.Xml;
using System.Text;
using ralraRex.MetaData.Core;


namespace ReplicationShared.Exchangers.DbRevision
{
    public class ChecksumListRequestParam : ICrcExchangeParamItem
    {
        private string doc_type;

        public string DOC_TYPE
        {
            get { return this.doc_type; }
            set { this.doc_type = value; }
        }

        #region ICrcExchangeParamItem Members

        public void ToXml(XmlNode root)
        {
            root.AddNode("DOC_TYPE", this.doc_type);
        }

        public void FromXml(XmlNode node)
        {
            // Only DOC_TYPE is read; any other child nodes are ignored.
            this.doc_type = node.GetString("DOC_TYPE");
        }

        #endregion
    }
}
