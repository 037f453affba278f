/*
 * Holds a document's type code, type name and GUID. It writes the type and ID as XML child nodes,
 * copies all three fields into another instance, and treats two instances as equal when type and
 * ID match.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ReplicationShared.Exchangers.DbRevision
{
    /// <summary>
    /// Объект - тип документа и его ID
    /// </summary>
    public class DOC_CHECKSUM_DOC_TYPE
    {
        private string doc_type;
        public string DOC_TYPE
        {
            get { return this.doc_type; }
            set { this.doc_type = value; }
        }

        private string doc_type_name;
        public string DOC_TYPE_NAME
        {
            get { return this.doc_type_name; }
            set { this.doc_type_name = value; }
        }

        private Guid doc_id;
        public Guid DOC_ID
        {
            get { return this.doc_id; }
            set { this.doc_id = value; }
        }

        /// <summary>
        /// Writes only DOC_TYPE and DOC_ID under root; DOC_TYPE_NAME is not written to the XML.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "DOC_TYPE", this.doc_type);
            Utils.AddNode(root, "DOC_ID", this.doc_id);
        }

        public void CopyTo(DOC_CHECKSUM_DOC_TYPE dest)
        {
            // A null destination is ignored, and nothing is thrown.
            if (dest == null) return;

            dest.doc_type = this.doc_type;
            dest.doc_type_name = this.doc_type_name;
            dest.doc_id = this.doc_id;
        }

        /// <summary>
        /// DOC_TYPE_NAME does not affect equality. For an object of any other type, the base
        /// reference comparison decides.
        /// </summary>
        public override bool Equals(object obj)
        {
            var src = obj as DOC_CHECKSUM_DOC_TYPE;

            if (src == null)
                return base.Equals(obj);

            return src.DOC_TYPE == this.DOC_TYPE && src.DOC_ID == this.DOC_ID;
        }
    }
}
