/*
 * Holds one collapse document's header: its global and contractor ids, number, state, collapse
 * type and four dates. It also holds the list of document-type rows that belong to the document.
 * Through IBusinessObject it exposes its global id, a fixed numeric id and the document number as
 * row identity. ToXml writes the header fields as child nodes.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;

namespace ralraRex.CollapseDb.BusinessObjects
{
    public class COLLAPSE_DB : IBusinessObject
    {
        /// <summary>
        /// Created once and never replaced, so ItemsDocType always returns this same non-null list,
        /// and callers such as the edit form's grid and AddRange change it in place.
        /// </summary>
        private List<COLLAPSE_DB_ITEM_DOC_TYPE> items = new List<COLLAPSE_DB_ITEM_DOC_TYPE>();
        
        private Guid id_collapse_db_global;
        private Guid id_contractor_global;
        private long id_contractor;
        private String doc_num;
        private String state;
        private String collapse_type;
        private DateTime date_created;
        private DateTime collapse_date;
        private DateTime date_modified;
        private DateTime date_deleted;

        public Guid ID_COLLAPSE_DB_GLOBAL
        {
            get { return id_collapse_db_global; }
            set { id_collapse_db_global = value; }
        }

        public Guid ID_CONTRACTOR_GLOBAL
        {
            get { return id_contractor_global; }
            set { id_contractor_global = value; }
        }

        public long ID_CONTRACTOR
        {
            get { return id_contractor; }
            set { id_contractor = value; }
        }

        public String DOC_NUM
        {
            get { return doc_num; }
            set { doc_num = value; }
        }

        public String STATE
        {
            get { return state; }
            set { state = value; }
        }

        public String COLLAPSE_TYPE
        {
            get { return collapse_type; }
            set { collapse_type = value; }
        }

        public DateTime DATE_CREATED
        {
            get { return date_created; }
            set { date_created = value; }
        }
        
        public DateTime COLLAPSE_DATE
        {
            get { return collapse_date; }
            set { collapse_date = value; }
        }
        
        public DateTime DATE_MODIFIED
        {
            get { return date_modified; }
            set { date_modified = value; }
        }
        
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }

        /// <summary>
        /// Row identity is the document's global id, so two objects with the same
        /// ID_COLLAPSE_DB_GLOBAL count as the same row.
        /// </summary>
        public Guid RowGuid
        {
            get { return id_collapse_db_global;}
        }

        /// <summary>
        /// Always 0; rows of this type are told apart only by RowGuid.
        /// </summary>
        public long RowId
        {
            get { return 0;}
        }

        /// <summary>
        /// The document number serves as the display text and is null until DOC_NUM is set.
        /// </summary>
        public string RowText
        {
            get { return doc_num;}
        }

        #region Items collection

        public List<COLLAPSE_DB_ITEM_DOC_TYPE> ItemsDocType
        {
            get { return items; }
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Appends one child per header field to node in this fixed order through Utils.AddNode,
        /// using the property values as they stand at call time. ID_CONTRACTOR and ItemsDocType are
        /// not among the fields written.
        /// </summary>
        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "ID_COLLAPSE_DB_GLOBAL", ID_COLLAPSE_DB_GLOBAL);
            Utils.AddNode(node, "ID_CONTRACTOR_GLOBAL", ID_CONTRACTOR_GLOBAL);
            Utils.AddNode(node, "DOC_NUM", DOC_NUM);
            Utils.AddNode(node, "STATE", STATE);
            Utils.AddNode(node, "COLLAPSE_TYPE", COLLAPSE_TYPE.ToString());
            Utils.AddNode(node, "DATE_CREATED", DATE_CREATED);
            Utils.AddNode(node, "COLLAPSE_DATE", COLLAPSE_DATE);
            Utils.AddNode(node, "DATE_MODIFIED", DATE_MODIFIED);
            Utils.AddNode(node, "DATE_DELETED", DATE_DELETED);
                
        }
        #endregion
    }
}
