/*
 * A task program with a name, a comment and a list of store-to-contract-type links. ToXml writes
 * the id and name, and adds the comment when it is not empty. It then writes one
 * TASK_PROGRAM_TO_STORE element per link under STORES, repeating the program's own id in each
 * element so that every element carries the full key. Store and type names are not written, only
 * their global ids.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
    public class TASK_PROGRAM : IBusinessObject, IContractsXML
    {
        public Guid ID_TASK_PROGRAM_GLOBAL { get; set; }
        public string PROGRAM_NAME { get; set; }
        public string COMMENT { get; set; }
        
        private DateTime dateDeleted = DateTime.MinValue;
        public DateTime DATE_DELETED
        {
            get { return dateDeleted; }
            set { dateDeleted = value; }
        }
        
        /// <summary>
        /// Stores has no initializer and can be null. ToXml checks for null first, and a null or
        /// empty list writes no STORES element.
        /// </summary>
        public List<StoreToGosContractType> Stores { get; set; }

        public Guid RowGuid
        {
            get { return ID_TASK_PROGRAM_GLOBAL; }
        }

        public long RowId
        {
            // RowId is a fixed value, so programs are told apart by RowGuid.
            get { return long.MinValue; }
        }

        public string RowText
        {
            get { return PROGRAM_NAME; }
        }

        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "ID_TASK_PROGRAM_GLOBAL", ID_TASK_PROGRAM_GLOBAL);
            Utils.AddNode(node, "PROGRAM_NAME", PROGRAM_NAME);
            if (!string.IsNullOrEmpty(COMMENT))
                Utils.AddNode(node, "COMMENT", COMMENT);

            if (Stores != null && Stores.Count > 0)
            {
                XmlNode storesNode = Utils.AddNode(node, "STORES");
                foreach (var store in Stores)
                {
                    XmlNode storeNode = Utils.AddNode(storesNode, "TASK_PROGRAM_TO_STORE");
                    Utils.AddNode(storeNode, "ID_TASK_PROGRAM_GLOBAL", ID_TASK_PROGRAM_GLOBAL);
                    Utils.AddNode(storeNode, "ID_STORE_GLOBAL", store.StoreIdGlobal);
                    Utils.AddNode(storeNode, "ID_GOS_CONTRACT_TYPE_GLOBAL", store.GosContractTypeIdGlobal);
                }
            }
        }
    }
}
