/*
 * Holds one MIN adprice schema row: a decimal percent, a condition-method string, the row's
 * numeric ID, the numeric ID of its schema type, and a GUID drawn at construction. ToXml writes
 * the percent, the condition method and the GUID, and Equals compares the row's numeric ID alone.
 */
using System;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;
using ralraRex.Interfaces;
using System.Xml;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_MIN_ADPRICE_SCHEMA:BusinessObject, IEquatable<PRICING_MIN_ADPRICE_SCHEMA>
    {
        protected long idPricingMinAdpriceSchema;
        [DataProperty]
        public long ID_PRICING_MIN_ADPRICE_SCHEMA
        {
            get { return idPricingMinAdpriceSchema; }
            set { idPricingMinAdpriceSchema = value; }
        }

        protected decimal percent;
        [DataProperty]
        public decimal PERCENT
        {
            get { return percent; }
            set { percent = value; }
        }

        /// <summary>
        /// Has the same name as the key property of PRICING_MIN_ADPRICE_SCHEMA_TYPE; ToXml leaves
        /// it out, as it does the row's own ID.
        /// </summary>
        protected long idPricingMinAdpriceSchemaType;
        [DataProperty]
        public long ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE
        {
            get { return idPricingMinAdpriceSchemaType; }
            set { idPricingMinAdpriceSchemaType = value; }
        }

        /// <summary>
        /// A fresh random GUID for each new instance, which the setter can replace; unlike the
        /// fields above it is not marked DataProperty.
        /// </summary>
        protected System.Guid idPricingMinAdpriceSchemaGlobal = System.Guid.NewGuid();
        public System.Guid ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL
        {
            get { return idPricingMinAdpriceSchemaGlobal; }
            set { idPricingMinAdpriceSchemaGlobal = value; }
        }

        protected string conditionMethod;
        [DataProperty]
        public string CONDITION_METHOD
        {
            get { return conditionMethod; }
            set { conditionMethod = value; }
        }


        public PRICING_MIN_ADPRICE_SCHEMA()
            : base()
        {

        }



        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "PERCENT", PERCENT);

            Utils.AddNode(root, "CONDITION_METHOD", CONDITION_METHOD);

            Utils.AddNode(root, "ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL", ID_PRICING_MIN_ADPRICE_SCHEMA_GLOBAL);
        }

        /// <summary>
        /// Two rows with ID 7 are equal even if one has PERCENT 10 and the other PERCENT 15.
        /// </summary>
        public bool Equals(PRICING_MIN_ADPRICE_SCHEMA other)
        {
            if (this.ID_PRICING_MIN_ADPRICE_SCHEMA == other.ID_PRICING_MIN_ADPRICE_SCHEMA)
            {
                return true;
            }

            return false;
        }
    }
}
