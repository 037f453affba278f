/*
 * Maps one adprice scale row: a priority, a default ADPRICE_PERCENT with MIN_PERCENT and
 * MAX_PERCENT bounds, a condition method string, a link to its scale type and a flag for including
 * the supplier adprice. The [DataProperty] properties carry the stored columns, and ToXml writes a
 * subset of them as child nodes. Equality and hashing rest on the numeric
 * ID_PRICING_ADPRICE_SCALE.
 */
using System;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_ADPRICE_SCALE : BusinessObject, IEquatable<PRICING_ADPRICE_SCALE>
    {
        protected decimal adpricePercent;
        protected string conditionMethod;
        /// <summary>
        /// Each new instance starts with a fresh GUID until ID_PRICING_ADPRICE_SCALE_GLOBAL is
        /// assigned. That property has no [DataProperty] attribute, unlike the columns below.
        /// </summary>
        protected Guid idPricingAdpriceScaleGlobal = Guid.NewGuid();
        protected long idPricingAdpriceScale;
        protected long idPricingAdpriceScaleType;
        protected bool includeSupplierAdprice;
        protected decimal maxPercent;
        protected decimal minPercent;
        protected int priority;

        public Guid ID_PRICING_ADPRICE_SCALE_GLOBAL
        {
            get { return idPricingAdpriceScaleGlobal; }
            set { idPricingAdpriceScaleGlobal = value; }
        }

        [DataProperty]
        public long ID_PRICING_ADPRICE_SCALE
        {
            get { return idPricingAdpriceScale; }
            set { idPricingAdpriceScale = value; }
        }

        [DataProperty]
        public int PRIORITY
        {
            get { return priority; }
            set { priority = value; }
        }

        [DataProperty]
        public decimal ADPRICE_PERCENT
        {
            get { return adpricePercent; }
            set { adpricePercent = value; }
        }

        [DataProperty]
        public long ID_PRICING_ADPRICE_SCALE_TYPE
        {
            get { return idPricingAdpriceScaleType; }
            set { idPricingAdpriceScaleType = value; }
        }

        [DataProperty]
        public string CONDITION_METHOD
        {
            get { return conditionMethod; }
            set { conditionMethod = value; }
        }

        [DataProperty]
        public decimal MAX_PERCENT
        {
            get { return maxPercent; }
            set { maxPercent = value; }
        }

        [DataProperty]
        public bool INCLUDE_SUPPLIER_ADPRICE
        {
            get { return includeSupplierAdprice; }
            set { includeSupplierAdprice = value; }
        }

        [DataProperty]
        public decimal MIN_PERCENT
        {
            get { return minPercent; }
            set { minPercent = value; }
        }

        /// <summary>
        /// Writes seven nodes, including the global GUID. The numeric ID_PRICING_ADPRICE_SCALE and
        /// ID_PRICING_ADPRICE_SCALE_TYPE are not among them, so in the XML the scale is identified
        /// only by its GUID.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "PRIORITY", PRIORITY);
            Utils.AddNode(root, "ADPRICE_PERCENT", ADPRICE_PERCENT);
            Utils.AddNode(root, "CONDITION_METHOD", CONDITION_METHOD);
            Utils.AddNode(root, "ID_PRICING_ADPRICE_SCALE_GLOBAL", ID_PRICING_ADPRICE_SCALE_GLOBAL);
            Utils.AddNode(root, "MAX_PERCENT", MAX_PERCENT);
            Utils.AddNode(root, "INCLUDE_SUPPLIER_ADPRICE", INCLUDE_SUPPLIER_ADPRICE);
            Utils.AddNode(root, "MIN_PERCENT", MIN_PERCENT);
        }

        #region Equality members

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PRICING_ADPRICE_SCALE) obj);
        }

        /// <summary>
        /// Hashes the same numeric key that Equals compares, so scales behave consistently as
        /// dictionary keys. Two unsaved scales that both still have ID 0 count as equal.
        /// </summary>
        public override int GetHashCode()
        {
            return idPricingAdpriceScale.GetHashCode();
        }

        #endregion

        public override string ToString()
        {
            // For ID 5, priority 1 and percents 2, 10 and 15 this gives "ID 5, Priority 1; 2/10/15
            // % (min/def/max)", with ADPRICE_PERCENT in the middle slot.
            return string.Format("ID {0}, Priority {1}; {2}/{3}/{4} % (min/def/max)", ID_PRICING_ADPRICE_SCALE,
                                 PRIORITY, MIN_PERCENT, ADPRICE_PERCENT, MAX_PERCENT);
        }

        #region IEquatable<PRICING_ADPRICE_SCALE> Members

        /// <summary>
        /// Identity is the numeric key alone; percents, priority and GUID are not compared.
        /// </summary>
        public bool Equals(PRICING_ADPRICE_SCALE other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return idPricingAdpriceScale == other.idPricingAdpriceScale;
        }

        #endregion
    }
}
