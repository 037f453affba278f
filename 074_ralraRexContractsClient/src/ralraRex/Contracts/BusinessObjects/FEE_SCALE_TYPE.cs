/*
 * Describes a fee scale type together with the FEE_SCALE rows that belong to it. ToXml writes the
 * type's id and name, and adds the description and deletion date only when they are set. It then
 * nests each row's own ToXml output under a single ROWS child. The ITEMS list is created with the
 * object and exposes no setter, so callers fill that list before serializing.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
    public class FEE_SCALE_TYPE : IBusinessObject, IContractsXML
    {
        private Guid id_fee_scale_type_global;
        public Guid ID_FEE_SCALE_TYPE_GLOBAL
        {
            get { return id_fee_scale_type_global; }
            set { id_fee_scale_type_global = value; }
        }
        private string name;
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        private string description = string.Empty;
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// DateTime.MinValue stands for "not deleted". ToXml writes DATE_DELETED only when a later
        /// date has been set.
        /// </summary>
        private DateTime date_deleted = DateTime.MinValue;
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_FEE_SCALE_TYPE_GLOBAL", ID_FEE_SCALE_TYPE_GLOBAL);
            Utils.AddNode(root, "NAME", NAME);
            if (!string.IsNullOrEmpty(DESCRIPTION))
                Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            if (DATE_DELETED > DateTime.MinValue)
                Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);

            // When there are no rows, no ROWS element is written at all, not even an empty one.
            if(ITEMS.Count > 0)
            {
                XmlNode node = Utils.AddNode(root, "ROWS");
                foreach (FEE_SCALE item in ITEMS)
                    item.ToXml(node);
            }
        }

        private List<FEE_SCALE> items = new List<FEE_SCALE>();

        public List<FEE_SCALE> ITEMS
        {
            get { return items; }
        }

        #region IRow Members

        public Guid RowGuid
        {
            get { return ID_FEE_SCALE_TYPE_GLOBAL; }
        }

        public long RowId
        {
            get { return long.MinValue; }
        }

        public string RowText
        {
            // The display text is NAME, which has no default value and can be null.
            get { return NAME; }
        }

        #endregion
    }
}
