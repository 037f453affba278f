/*
 * Holds the settings of a defect journal template and writes them as child nodes of a given XML
 * node. The settings are the document date, the user, a note, an XML settings string and lists of
 * store and contractor ids. The Defect_settings setter parses its value and stores a built-in
 * default XML when parsing fails, so the constructor's empty assignment gives every new instance
 * the default settings. ToXml reads StoreList and ContractorList, not Id_store, and emits the
 * STORES and CONTRACTORS groups only when those lists hold ids.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using System;
using System.Xml;
using System.Collections.Generic;

namespace ralraRex.GoodsDefect.BusinessObjects
{
    public class DEFECT_JOURNAL_TEMPLATE : IBusinessObject
    {
        private DateTime doc_date;
        private List<long> id_store;
        private string id_user;
        private string note;
        private string defect_settings;
        /// <summary>
        /// Readonly and created in the constructor, so callers fill it through StoreList rather
        /// than replacing it; ToXml writes one ID_STORE node per entry.
        /// </summary>
        private readonly List<long> storeList;
        private readonly List<long> contractorList;
        private string name_user;
        private List<DEFECT_JOURNAL> djList = new List<DEFECT_JOURNAL>();

        public DEFECT_JOURNAL_TEMPLATE()
        {
            Doc_date = DateTime.Now;
            // Assigning through the property matters here: an empty string fails LoadXml, so the
            // catch stores the default settings XML instead.
            Defect_settings = string.Empty;
            Note = string.Empty;
            storeList = new List<long>();
            contractorList = new List<long>();
        }


        public List<long> StoreList
        {
            get { return storeList; }
        }
        public List<long> ContractorList
        {
            get { return contractorList; }
        }



        public System.DateTime Doc_date
        {
            get { return doc_date; }
            set { doc_date = value; }
        }

        public List<long> Id_store
        {
            get { return id_store; }
            set { id_store = value; }
        }
        public string Id_user
        {
            get { return id_user; }
            set { id_user = value; }
        }
        public string Note
        {
            get { return note; }
            set { note = value; }
        }



        public void ToXml(System.Xml.XmlNode root)
        {
            Utils.AddNode(root, "DOC_DATE", Doc_date);
            Utils.AddNode(root, "ID_USER", Id_user);

            Utils.AddNode(root, "NOTE", Note);

            Utils.AddNode(root, "DEFECT_SETTINGS", Defect_settings);


            // An empty list produces no STORES node at all, not an empty one; the same holds for
            // CONTRACTORS below.
            if (StoreList.Count > 0)
            {
                var storesNode = Utils.AddNode(root, "STORES");
                foreach (var p in StoreList)
                {
                    Utils.AddNode(storesNode, "ID_STORE", p);
                }
            }
            if (ContractorList.Count > 0)
            {
                var contractorsNode = Utils.AddNode(root, "CONTRACTORS");
                foreach (var p in ContractorList)
                {
                    Utils.AddNode(contractorsNode, "ID_CONTRACTOR", p);
                }
            }


        }

        public string Defect_settings
        {
            get { return defect_settings; }
            set
            {
                var doc = new System.Xml.XmlDocument();
                try
                {

                    // The field is set before parsing, so a well-formed value is kept as given and
                    // a malformed one is overwritten in the catch.
                    defect_settings = value;
                    doc.LoadXml(defect_settings);
                    var list = doc.SelectNodes(doc.DocumentElement.Name + "/DEFECT_SETTINGS");
                }
                catch (Exception)
                {
                    // Fallback for any value that is not well-formed XML, such as null, empty or
                    // plain text: a default with IS_ACTIVE 1, LENGTH_DRUGTXT 4 and LENGTH_SERIES
                    // 4.
                    string xml = "<XML><DEFECT_SETTINGS><IS_ACTIVE>1</IS_ACTIVE><SETTINGS><ID_STORE></ID_STORE>" +
                        "<LENGTH_DRUGTXT>4</LENGTH_DRUGTXT><LENGTH_SERIES>4</LENGTH_SERIES><DATA_SERVICEABLE>Нет</DATA_SERVICEABLE>" +
                        "<CHECKREMAINS>Нет</CHECKREMAINS></SETTINGS></DEFECT_SETTINGS></XML>";
                    defect_settings = xml;
                }
            }
        }

        public List<DEFECT_JOURNAL> DefJournalList
        {
            get { return djList; }
            set { djList = value; }
        }



        #region IBusinessObject Members

        /// <summary>
        /// The template has no row identity: it reports Guid.Empty, 0 and an empty string for these
        /// IBusinessObject members.
        /// </summary>
        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public long RowId
        {
            get { return 0; }
        }

        public string RowText
        {
            get { return ""; }
        }

        public string Name_user
        {
            get { return name_user; }
            set { name_user = value; }
        }
        #endregion
    }
}
