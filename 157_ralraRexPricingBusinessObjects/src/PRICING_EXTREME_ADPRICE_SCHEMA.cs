/*
 * Maps one extreme adprice schema row: an EXTREME_PERCENT, a condition method string, a link to
 * its schema type and a flag for including the supplier adprice. ToXml writes these values and the
 * instance's GUID, and Equals(PRICING_EXTREME_ADPRICE_SCHEMA) compares only the numeric key.
 */
using System;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_EXTREME_ADPRICE_SCHEMA : BusinessObject, IEquatable<PRICING_EXTREME_ADPRICE_SCHEMA>
    {
        protected long idPricingExtremeAdpriceSchema;
        protected decimal extremePercent;
        /// <summary>
        /// New instances get a fresh GUID until ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL is
        /// assigned; that property is not a [DataProperty].
        /// </summary>
        protected Guid idPricingExtremeAdpriceSchemaGlobal = Guid.NewGuid();
        protected long idPricingExtremeAdpriceSchemaType;
        protected string conditionMethod;

        protected bool includeSupplierAdprice;

        public Guid ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL
        {
            get { return idPricingExtremeAdpriceSchemaGlobal; }
            set { idPricingExtremeAdpriceSchemaGlobal = value; }
        }

        /// <summary>
        /// Four nodes are written. The numeric ID_PRICING_EXTREME_ADPRICE_SCHEMA and
        /// ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE are not, so in the XML the row is known only by
        /// its GUID.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "EXTREME_PERCENT", (EXTREME_PERCENT));
            Utils.AddNode(root, "CONDITION_METHOD", (CONDITION_METHOD));
            Utils.AddNode(root, "ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL", ID_PRICING_EXTREME_ADPRICE_SCHEMA_GLOBAL);
            Utils.AddNode(root, "INCLUDE_SUPPLIER_ADPRICE", INCLUDE_SUPPLIER_ADPRICE);
        }

        [DataProperty]
        public bool INCLUDE_SUPPLIER_ADPRICE
        {
            get { return includeSupplierAdprice; }
            set { includeSupplierAdprice = value; }
        }

        [DataProperty]
        public long ID_PRICING_EXTREME_ADPRICE_SCHEMA
        {
            get { return idPricingExtremeAdpriceSchema; }
            set { idPricingExtremeAdpriceSchema = value; }
        }

        [DataProperty]
        public decimal EXTREME_PERCENT
        {
            get { return extremePercent; }
            set { extremePercent = value; }
        }

        [DataProperty]
        public long ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE
        {
            get { return idPricingExtremeAdpriceSchemaType; }
            set { idPricingExtremeAdpriceSchemaType = value; }
        }

        [DataProperty]
        public string CONDITION_METHOD
        {
            get { return conditionMethod; }
            set { conditionMethod = value; }
        }

        #region IEquatable<PRICING_EXTREME_ADPRICE_SCHEMA> Members

        /// <summary>
        /// Only the numeric key is compared. The class overrides neither Equals(object) nor
        /// GetHashCode, so those come from its base class.
        /// </summary>
        public bool Equals(PRICING_EXTREME_ADPRICE_SCHEMA other)
        {
            return ID_PRICING_EXTREME_ADPRICE_SCHEMA == other.ID_PRICING_EXTREME_ADPRICE_SCHEMA;
        }

        #endregion
    }
}
