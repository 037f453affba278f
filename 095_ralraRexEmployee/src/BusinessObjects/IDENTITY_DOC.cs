/*
 * One identity document of an employee: its type, number, issuer, issue date and a default flag.
 * Each new instance generates its own Guid as its identity. ToXml writes the stored values that
 * are set, and Equals compares only that Guid.
 */
using System;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.MetaGe;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Employee.BusinessObjects
{
    public class IDENTITY_DOC : ITableEditorItem
    {
        /// <summary>
        /// Starts as a fresh Guid, so a new document has an id before anything assigns one; the
        /// setter can replace it.
        /// </summary>
        private Guid id_identity_doc = Guid.NewGuid();
        public Guid ID_IDENTITY_DOC
        {
            get { return id_identity_doc; }
            set { id_identity_doc = value; }
        }

        private Guid id_identity_doc_type;
        public Guid ID_IDENTITY_DOC_TYPE
        {
            get { return id_identity_doc_type; }
            set { id_identity_doc_type = value; }
        }

        /// <summary>
        /// Holds the display name of the type only; ToXml writes ID_IDENTITY_DOC_TYPE, not this
        /// text.
        /// </summary>
        private string identity_doc_type;
        public string IDENTITY_DOC_TYPE
        {
            get { return identity_doc_type; }
            set { identity_doc_type = value; }
        }

        private string doc_num;
        public string DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }

        private string issued_by;
        public string ISSUED_BY
        {
            get { return issued_by; }
            set { issued_by = value; }
        }

        private DateTime date_issued;
        public DateTime DATE_ISSUED
        {
            get { return date_issued; }
            set { date_issued = value; }
        }

        private bool is_default;
        public bool IS_DEFAULT
        {
            get { return is_default; }
            set { is_default = value; }
        }

        #region XML
        /// <summary>
        /// Добляет информацию об объекте в XML
        /// </summary>
        /// <param name="root"></param>
        public void ToXml(XmlNode root)
        {
            if (id_identity_doc != Guid.Empty)
                Utils.AddNode(root, "ID_IDENTITY_DOC", id_identity_doc);

            if (id_identity_doc_type != Guid.Empty)
                Utils.AddNode(root, "ID_IDENTITY_DOC_TYPE", id_identity_doc_type);

            // A whitespace-only number or issuer counts as empty and is omitted.
            if (!String.IsNullOrEmpty(doc_num) && !String.IsNullOrEmpty(doc_num.Trim()))
                Utils.AddNode(root, "DOC_NUM", doc_num);

            if (!String.IsNullOrEmpty(issued_by) && !String.IsNullOrEmpty(issued_by.Trim()))
                Utils.AddNode(root, "ISSUED_BY", issued_by);

            // DateTime.MinValue, the default of an unset date, means there is no issue date and is
            // left out; other dates are formatted by Utils.SqlDate.
            if (date_issued != DateTime.MinValue)
                Utils.AddNode(root, "DATE_ISSUED", ralraRex.MetaData.Core.Utils.SqlDate(date_issued));

            // The flag is always written, including when it is false.
            Utils.AddNode(root, "IS_DEFAULT", is_default);
        }
        #endregion

        /// <summary>
        /// Equality uses ID_IDENTITY_DOC alone, so list lookups and removals match documents with
        /// the same id; other objects, and null, go to object.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            IDENTITY_DOC item = obj as IDENTITY_DOC;
            if (item != null)
                return (item.id_identity_doc == this.id_identity_doc);

            return base.Equals(obj);
        }
    }
}
