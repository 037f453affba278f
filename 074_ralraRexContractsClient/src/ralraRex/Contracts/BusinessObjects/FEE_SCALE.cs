/*
 * Holds one row of a fee scale: a percentage, a text condition, a priority and a parameter value,
 * linked to its scale type through ID_FEE_SCALE_TYPE_GLOBAL. ToXml writes the row under the node
 * it is given. Both ids and the percent are written every time, but the condition is skipped when
 * it is empty, and priority and parameter are skipped when they are not positive. The row members
 * use the global id as the row key and the condition as the display text, while RowId returns a
 * fixed value.
 */
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core;
using System;
using System.Xml;

namespace ralraRex.Contracts.BusinessObjects
{
    public class FEE_SCALE : IBusinessObject, IContractsXML
    {
        private Guid id_fee_scale_global;
        public Guid ID_FEE_SCALE_GLOBAL
        {
            get { return id_fee_scale_global; }
            set { id_fee_scale_global = value; }
        }

        private Guid id_fee_scale_type_global;
        public Guid ID_FEE_SCALE_TYPE_GLOBAL
        {
            get { return id_fee_scale_type_global; }
            set { id_fee_scale_type_global = value; }
        }
        private decimal fee_percent;
        public decimal FEE_PERCENT
        {
            get { return fee_percent; }
            set { fee_percent = value; }
        }
        /// <summary>
        /// CONDITION starts as an empty string rather than null, so ToXml leaves it out until a
        /// value is assigned.
        /// </summary>
        private string condition = string.Empty;
        public string CONDITION
        {
            get { return condition; }
            set { condition = value; }
        }
        private int priority;
        public int PRIORITY
        {
            get { return priority; }
            set { priority = value; }
        }
        private decimal param_value;
        public decimal PARAM_VALUE
        {
            get { return param_value; }
            set { param_value = value; }
        }
        private DateTime date_deleted;
        public DateTime DATE_DELETED
        {
            get { return date_deleted; }
            set { date_deleted = value; }
        }

        public void ToXml(XmlNode node)
        {
            Utils.AddNode(node, "ID_FEE_SCALE_GLOBAL", ID_FEE_SCALE_GLOBAL);
            Utils.AddNode(node, "ID_FEE_SCALE_TYPE_GLOBAL", ID_FEE_SCALE_TYPE_GLOBAL);
            Utils.AddNode(node, "FEE_PERCENT", FEE_PERCENT);
            if (!string.IsNullOrEmpty(CONDITION))
                Utils.AddNode(node, "CONDITION", CONDITION);
            // A priority of zero or below is omitted. The int is widened to long before it is
            // passed to AddNode.
            if (PRIORITY > 0)
                Utils.AddNode(node, "PRIORITY", (long)PRIORITY);
            if (PARAM_VALUE > 0)
                Utils.AddNode(node, "PARAM_VALUE", PARAM_VALUE);
        }
        #region IRow Members

        public Guid RowGuid
        {
            get { return ID_FEE_SCALE_GLOBAL; }
        }

        public long RowId
        {
            // RowId is a constant, so rows of this type can be told apart only through RowGuid.
            get { return long.MinValue; }
        }

        public string RowText
        {
            get { return CONDITION; }
        }

        #endregion
    }
}
