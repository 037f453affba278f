/*
 * Collects the parameters for forming a goods defect document and writes them into an XML node
 * that the caller supplies. Callers fill the store, contractor and global-id lists, the note, the
 * remains flag, the two lengths and the settings XML, then call ToXml. ToXml writes the scalar
 * values first, then each non-empty list under its own wrapper node, and the settings last. The
 * settings setter checks that the text parses as XML and, if it does not, stores a built-in
 * default instead.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.MetaData.Client;

namespace ralraRex.GoodsDefect.Client
{
    public class FORMING_OBJECT
    {
        // список аптек
		private List<long> storeList;
		// список поставщиков
		private List<long> contractorList;
        /// <summary>
        /// Holds settings XML text; once the setter has run it is either the assigned text that
        /// parsed or the built-in default.
        /// </summary>
        private string defect_settings;
        private string note;
        private bool check_remains;
        private int lengthDrugTxt;
        private int lengthSeriesTxt;

        public int LengthSeriesTxt
        {
            get { return lengthSeriesTxt; }
            set { lengthSeriesTxt = value; }
        }

        public int LengthDrugTxt
        {
            get { return lengthDrugTxt; }
            set { lengthDrugTxt = value; }
        }      

        public bool Check_remains
        {
            get { return check_remains; }
            set { check_remains = value; }
        }

        public string Note
        {
            get { return note; }
            set { note = value; }
        }

        public List<long> StoreList
        {
            get { return storeList; }
            set { storeList = value; }
        }

        public List<long> ContractorList
        {
            get { return contractorList; }
            set { contractorList = value; }
        }

        /// <summary>
        /// Starts empty, unlike the store and contractor lists, so ToXml can read its Count without
        /// it ever being assigned.
        /// </summary>
        List<Guid> id_goods_defect_global_list = new List<Guid>();
        public List<Guid> Id_goods_defect_global_list
        {
            get { return id_goods_defect_global_list; }
            set { id_goods_defect_global_list = value; }
        }

        public string Defect_settings
        {
            get
            {
                return defect_settings;
            }
            // The value is stored before parsing so it stays when LoadXml succeeds; if anything in
            // the try throws, the catch overwrites it with the default settings document, so
            // unparsable text is never kept.
            set
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    defect_settings =  value;
                    doc.LoadXml(defect_settings);
                    XmlNodeList nodeList = doc.SelectNodes(doc.DocumentElement.Name + "/DEFECT_SETTINGS");
                }
                catch (Exception)
                {
                    defect_settings = "<XML><DEFECT_SETTINGS><IS_ACTIVE>1</IS_ACTIVE><SETTINGS><ID_STORE></ID_STORE><LENGTH_DRUGTXT>4</LENGTH_DRUGTXT><LENGTH_SERIES>4</LENGTH_SERIES><DATA_SERVICEABLE>Нет</DATA_SERVICEABLE><CHECKREMAINS>Нет</CHECKREMAINS></SETTINGS></DEFECT_SETTINGS></XML>";
                    return;
                }
            }
        }

        public void ToXml(XmlNode root)
        {
            // DOC_DATE is the local clock time at the moment of serialization, not a stored field.
            Core.Utils.AddNode(root, "DOC_DATE", DateTime.Now);
            // The flag is written as 1 or 0.
            Core.Utils.AddNode(root, "CHECK_REMAINS", Check_remains ? 1 : 0);
            Core.Utils.AddNode(root, "ID_USER", MetaData.Client.SecurityContextEx.Context.User.Id_user);
            Core.Utils.AddNode(root, "NOTE", Note);
            Core.Utils.AddNode(root, "LENGTH_DRUG", LengthDrugTxt);
            Core.Utils.AddNode(root, "LENGTH_SERIES", LengthSeriesTxt);
            // StoreList and ContractorList have no initial value, so both must be assigned before
            // ToXml is called, or reading Count throws NullReferenceException; an empty list
            // writes no wrapper node at all.
            if (StoreList.Count > 0)
            {
                XmlNode storesNode = Core.Utils.AddNode(root, "STORES");
                foreach (long id_store in StoreList)
                {
                    Core.Utils.AddNode(storesNode, "ID_STORE", id_store);
                }
            }
            if (ContractorList.Count > 0)
            {
                XmlNode contractorsNode = Core.Utils.AddNode(root, "CONTRACTORS");
                foreach (long id_contractor in ContractorList)
                {
                    Core.Utils.AddNode(contractorsNode, "ID_CONTRACTOR", id_contractor);
                }
            }
            // Each Guid goes under IDS as its own ID_GLOBAL node; with no ids the IDS node is left
            // out.
            if (Id_goods_defect_global_list.Count > 0)
            {
                XmlNode idsNodes = Core.Utils.AddNode(root, "IDS");
                foreach (Guid id_goods_defect_global in Id_goods_defect_global_list)
                {
                    Core.Utils.AddNode(idsNodes, "ID_GLOBAL", id_goods_defect_global);
                }
            }
            // Settings are written last, as the content of a single DEFECT_SETTINGS node.
            Core.Utils.AddNode(root, "DEFECT_SETTINGS",Defect_settings);
        }
    }
}
