/*
 * Holds one price-calculation schema: a name, a description, a condition method, the numeric ID of
 * its type, a byte array in CALC_ASSEMBLY and a GUID made at construction. ToXml writes the name,
 * description, condition method and GUID, and Equals compares the numeric schema ID only.
 */
using System;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;
using ralraRex.Interfaces;
using System.Xml;

namespace ralraRex.Pricing.BusinessObjects
{
    /// <summary>
    /// Бизнес объект схемы расчета цены
    /// </summary>
    public class PRICING_PRICE_CALC_SCHEMA : BusinessObject, IEquatable<PRICING_PRICE_CALC_SCHEMA>
    {
        protected long idPricingPriceCalcSchema;
        [DataProperty]
        public long ID_PRICING_PRICE_CALC_SCHEMA
        {
            get { return idPricingPriceCalcSchema; }
            set { idPricingPriceCalcSchema = value; }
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

        protected string conditionMethod;
        [DataProperty]
        public string CONDITION_METHOD
        {
            get { return conditionMethod; }
            set { conditionMethod = value; }
        }

        /// <summary>
        /// Has the same name as the key of PRICING_PRICE_CALC_SCHEMA_TYPE and is left out of the
        /// XML.
        /// </summary>
        protected long idPricingPriceCalcSchemaType;
        [DataProperty]
        public long ID_PRICING_PRICE_CALC_SCHEMA_TYPE
        {
            get { return idPricingPriceCalcSchemaType; }
            set { idPricingPriceCalcSchemaType = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so changing its bytes changes
        /// this object's contents; ToXml does not write it.
        /// </summary>
        protected byte[] calcAssembly;
        [DataProperty]
        public byte[] CALC_ASSEMBLY
        {
            get { return calcAssembly; }
            set { calcAssembly = value; }
        }

        /// <summary>
        /// A new random GUID for each instance unless the setter replaces it. It is the only
        /// identifier ToXml writes, and it lacks the DataProperty attribute the other properties
        /// have.
        /// </summary>
        protected System.Guid idPricingPriceCalcSchemaGlobal = System.Guid.NewGuid();
        public System.Guid ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL
        {
            get { return idPricingPriceCalcSchemaGlobal; }
            set { idPricingPriceCalcSchemaGlobal = value; }
        }

        public PRICING_PRICE_CALC_SCHEMA()
            : base()
        {

        }
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);

            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);

            Utils.AddNode(root, "CONDITION_METHOD", CONDITION_METHOD);

            Utils.AddNode(root, "ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL", ID_PRICING_PRICE_CALC_SCHEMA_GLOBAL);
        }
        #region IEquatable<PRICING_PRICE_CALC_SCHEMA> Members

        /// <summary>
        /// Two schemas with the same ID are equal even if their CALC_ASSEMBLY bytes or
        /// CONDITION_METHOD differ.
        /// </summary>
        public bool Equals(PRICING_PRICE_CALC_SCHEMA other)
        {
            if (this.ID_PRICING_PRICE_CALC_SCHEMA == other.ID_PRICING_PRICE_CALC_SCHEMA)
            {
                return true;
            }

            return false;
        }

        #endregion
    }
}
