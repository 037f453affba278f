/*
 * Holds one price-calculation schema type: a numeric ID, a name, a description, a numeric ID
 * stored as its default schema, and a GUID made at construction. ToXml writes the name,
 * description and GUID; Equals compares the type ID only.
 */
using System;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;
using ralraRex.Interfaces;

using System.Xml;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_PRICE_CALC_SCHEMA_TYPE : BusinessObject, IEquatable<PRICING_PRICE_CALC_SCHEMA_TYPE>
    {
        /// <summary>
        /// Used by neither ToXml nor Equals, so two types that differ only here compare equal, and
        /// the value never appears in the XML.
        /// </summary>
        protected long idPricingPriceCalcSchemaDefault;
        [DataProperty]
        public long ID_PRICING_PRICE_CALC_SCHEMA_DEFAULT
        {
            get { return idPricingPriceCalcSchemaDefault; }
            set { idPricingPriceCalcSchemaDefault = value; }
        }
        protected long idPricingPriceCalcSchemaType;
        [DataProperty]
        public long ID_PRICING_PRICE_CALC_SCHEMA_TYPE
        {
            get { return idPricingPriceCalcSchemaType; }
            set { idPricingPriceCalcSchemaType = value; }
        }
        protected string name;
        [DataProperty]
        public string NAME
        {
            get { return name; }
            set { name = value; }
        }
        protected string description;
        [DataProperty]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// A fresh random GUID for each new instance; it is not marked DataProperty and is the only
        /// identifier in the XML output.
        /// </summary>
        protected System.Guid idPricingPriceCalcSchemaTypeGlobal = System.Guid.NewGuid();
        public System.Guid ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL
        {
            get { return idPricingPriceCalcSchemaTypeGlobal; }
            set { idPricingPriceCalcSchemaTypeGlobal = value; }
        }

        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            Utils.AddNode(root, "ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL", ID_PRICING_PRICE_CALC_SCHEMA_TYPE_GLOBAL);
        }

        public PRICING_PRICE_CALC_SCHEMA_TYPE() : base()
        {

        }

        #region IEquatable<PRICING_PRICE_CALC_SCHEMA_TYPE> Members

        /// <summary>
        /// Type ID 3 equals type ID 3 whatever the names, descriptions or default schema IDs are.
        /// </summary>
        public bool Equals(PRICING_PRICE_CALC_SCHEMA_TYPE other)
        {
            if (this.ID_PRICING_PRICE_CALC_SCHEMA_TYPE == other.ID_PRICING_PRICE_CALC_SCHEMA_TYPE)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
