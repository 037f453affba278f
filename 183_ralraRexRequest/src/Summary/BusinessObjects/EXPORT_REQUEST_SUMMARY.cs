/*
 * Carries a document's header data (request id, contractor, store, date, number, comment) plus a
 * list of EXPORT_REQUEST_SUMMARY_ITEM lines. Properties are plain get/set over private fields, and
 * ToXml writes the header values into a supplied XML node through Utils.AddNode.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Request.Summary.BusinessObjects
{
    public class EXPORT_REQUEST_SUMMARY
    {
        #region variables
            private Guid id_request;
            private Guid contractor_guid;
            private string contractor_code;
            private string contractor_name;
            private string store_code;
            private string store_name;
            private DateTime doc_date;
            private string doc_number;
            private string comment;
            /// <summary>
            /// Initialized at construction and reachable only through the Items getter, so the list
            /// reference stays the same and lines are added to it directly.
            /// </summary>
            private List<EXPORT_REQUEST_SUMMARY_ITEM> items = new List<EXPORT_REQUEST_SUMMARY_ITEM>();
        #endregion

        #region properties

        public string COMMENT
        {
            set { comment = value; }
            get { return comment; }
        }

        public Guid ID_REQUEST
        {
            set { id_request = value; }
            get { return id_request; }
        }
        public Guid CONTRACTOR_GUID
        {
            set { contractor_guid = value; }
            get { return contractor_guid; }
        }
        public string CONTRACTOR_CODE
        {
            set {  contractor_code = value; }
            get { return contractor_code; }
        }
        public string CONTRACTOR_NAME
        {
            set { contractor_name = value; }
            get { return contractor_name; }
        }
        public string STORE_CODE
        {
            set { store_code = value; }
            get { return store_code; }
        }
        public string STORE_NAME
        {
            set { store_name = value; }
            get { return store_name; }
        }
        public DateTime DOC_DATE
        {
            set { doc_date = value; }
            get { return doc_date; }
        }
        public string DOC_NUMBER
        {
            set { doc_number = value; }
            get { return doc_number; }
        }
        #endregion
        public List<EXPORT_REQUEST_SUMMARY_ITEM> Items
        {
            get{ return items; }
        }
        public void ToXml(System.Xml.XmlNode root)
        {
            // CONTRACTOR_GUID is passed as a Guid, so an unset contractor reaches AddNode as
            // Guid.Empty.
            ralraRex.MetaData.Core.Utils.AddNode(root, "CONTRACTOR_GUID", CONTRACTOR_GUID);
            ralraRex.MetaData.Core.Utils.AddNode(root, "CONTRACTOR_CODE", CONTRACTOR_CODE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "CONTRACTOR_NAME", CONTRACTOR_NAME);

            ralraRex.MetaData.Core.Utils.AddNode(root, "STORE_CODE", STORE_CODE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "STORE_NAME", STORE_NAME);
            // DOC_DATE is passed as a DateTime, so its text form depends on the AddNode overload
            // that receives it.
            ralraRex.MetaData.Core.Utils.AddNode(root, "DOC_DATE", DOC_DATE);
            ralraRex.MetaData.Core.Utils.AddNode(root, "DOC_NUMBER", DOC_NUMBER);
            ralraRex.MetaData.Core.Utils.AddNode(root, "COMMENT", COMMENT);
        }
    }
}
