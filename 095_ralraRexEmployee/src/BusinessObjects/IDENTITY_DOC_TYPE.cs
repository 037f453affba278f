/*
 * Reference entry for a kind of identity document, with a name, description and deletion date. It
 * serves as a business-object row whose Guid is its id and whose text is its name, and it can
 * write itself to XML.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.Base.ObjectController;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Employee.BusinessObjects
{
    public class IDENTITY_DOC_TYPE : IBusinessObject
    {
        /// <summary>
        /// Unlike IDENTITY_DOC, no Guid is generated here: a new object stays Guid.Empty until one
        /// is assigned, and until then ToXml omits the id.
        /// </summary>
        private Guid id_identity_doc_type;
        public Guid ID_IDENTITY_DOC_TYPE
        {
            get { return id_identity_doc_type; }
            set { id_identity_doc_type = value; }
        }

        private string name;
        public string NAME
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string description;
        public string DESCRIPTION
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        private DateTime date_deleted;
        public DateTime DATE_DELETED
        {
            get
            {
                return date_deleted;
            }
            set
            {
                date_deleted = value;
            }
        }

        #region Xml
        /// <summary>
        /// Добляет информацию об объекте в XML
        /// </summary>
        /// <param name="root"></param>
        public void ToXml(XmlNode root)
        {
            // Writes the id and any non-blank name and description; DATE_DELETED is not written.
            if (id_identity_doc_type != Guid.Empty)
                Utils.AddNode(root, "ID_IDENTITY_DOC_TYPE", id_identity_doc_type);

            if (!String.IsNullOrEmpty(name) && !String.IsNullOrEmpty(name.Trim()))
                Utils.AddNode(root, "NAME", name);

            if (!String.IsNullOrEmpty(description) && !String.IsNullOrEmpty(description.Trim()))
                Utils.AddNode(root, "DESCRIPTION", description);
        }
        #endregion
        #region IBusinessObject Members

        public Guid RowGuid
        {
            get { return id_identity_doc_type; }
        }

        /// <summary>
        /// Always 0; rows of this type are told apart only by RowGuid.
        /// </summary>
        public long RowId
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns NAME unchanged, so it may be null or carry surrounding spaces.
        /// </summary>
        public string RowText
        {
            get { return name; }
        }

        #endregion
    }
}
