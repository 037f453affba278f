/*
 * Holds one entry of a price-calculation schema: a named formula string with its description, a
 * back-reference and a back-reference formula, and flags for constant and visible. The entry is
 * tied to a schema by ID_PRICING_PRICE_CALC_SCHEMA. ToXml writes the text fields and the two flags
 * but neither numeric ID, Equals compares the entry ID only, and ToString shows the description.
 * Nothing here parses or evaluates FORMULA; the class only carries it.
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
    /// Бизнес объект расчета цены
    /// </summary>
    public class PRICING_PRICE_CALC_ENTRY_FORMULA : BusinessObject, IEquatable<PRICING_PRICE_CALC_ENTRY_FORMULA>
    {
        protected long idPricingPriceCalcEntryFormula;
        [DataProperty]
        public long ID_PRICING_PRICE_CALC_ENTRY_FORMULA
        {
            get { return idPricingPriceCalcEntryFormula; }
            set { idPricingPriceCalcEntryFormula = value; }
        }
        protected string description;
        [DataProperty]
        public string DESCRIPTION
        {
            get { return description; }
            set { description = value; }
        }
        protected string formula;
        [DataProperty]
        public string FORMULA
        {
            get { return formula; }
            set { formula = value; }
        }
        /// <summary>
        /// Has the same name as the key of PRICING_PRICE_CALC_SCHEMA and is not written by ToXml,
        /// so the XML output alone does not show which schema an entry belongs to.
        /// </summary>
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
        protected bool isconst;
        [DataProperty]
        public bool ISCONST
        {
            get { return isconst; }
            set { isconst = value; }
        }
        protected string backref;
        [DataProperty]
        public string BACKREF
        {
            get { return backref; }
            set { backref = value; }
        }
        protected string backrefformula;
        [DataProperty]
        public string BACKREFFORMULA
        {
            get { return backrefformula; }
            set { backrefformula = value; }
        }
        protected bool visible;
        [DataProperty]
        public bool VISIBLE
        {
            get { return visible; }
            set { visible = value; }
        }

        public PRICING_PRICE_CALC_ENTRY_FORMULA():base()
        {

        }

        /// <summary>
        /// This type has no GUID field, unlike the schema classes, so the output carries no
        /// identifier at all. It holds only DESCRIPTION, FORMULA, NAME, ISCONST, BACKREF,
        /// BACKREFFORMULA and VISIBLE, in that order.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            Utils.AddNode(root, "FORMULA", FORMULA);
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "ISCONST", ISCONST);
            Utils.AddNode(root, "BACKREF", BACKREF);
            Utils.AddNode(root, "BACKREFFORMULA", BACKREFFORMULA);
            Utils.AddNode(root, "VISIBLE", VISIBLE);
        }

        #region IEquatable<PRICING_PRICE_CALC_ENTRY_FORMULA> Members

        /// <summary>
        /// Matches on ID_PRICING_PRICE_CALC_ENTRY_FORMULA only, so an entry with a changed FORMULA
        /// still equals its old copy.
        /// </summary>
        public bool Equals(PRICING_PRICE_CALC_ENTRY_FORMULA other)
        {
            if (this.ID_PRICING_PRICE_CALC_ENTRY_FORMULA == other.ID_PRICING_PRICE_CALC_ENTRY_FORMULA)
            {
                return true;
            }

            return false;
        }

        #endregion
        /// <summary>
        /// Returns DESCRIPTION unchanged, so an entry whose description was never set yields null.
        /// </summary>
        public override string ToString()
        {
            return this.DESCRIPTION;
        }
    }
}
