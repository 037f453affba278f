/*
 * Maps one pricing condition: a parameter (ID_PRICING_CONDITION_PARAM), a comparison stored as a
 * text code in COMPARE_TYPE, and a value held in PARAM_VALUE, PARAM_VALUE_GLOBAL, PARAM_VALUE_CHAR
 * or PARAM_VALUE_REF. Five ID columns link it to an adprice scale, an extreme or min adprice
 * schema, a price calc schema or a round scale. CompareType gives typed access to the code through
 * EPricingCompareTypeDescription, and GetParams renders either the value or the attached Ids list
 * as text. ToXml writes every data column but not Ids, and equality uses ID_PRICING_CONDITION
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
    public class PRICING_CONDITION : BusinessObject, IEquatable<PRICING_CONDITION>
    {
        protected long idPricingCondition;
        /// <summary>
        /// This field has no initializer, so a new condition keeps the default Guid until
        /// ID_PRICING_CONDITION_GLOBAL is set. The scale classes, by contrast, call Guid.NewGuid.
        /// </summary>
        private Guid _idPricingConditionGlobal;
        protected string compareType;
        protected long idPricingConditionParam;
        protected decimal paramValue;
        protected Guid paramValueGlobal;
        protected long idPricingAdpriceScale;
        protected long idPricingExtremeAdpriceSchema;
        protected long idPricingMinAdpriceSchema;
        protected long idPricingPriceCalcSchema;
        protected string paramValueChar;
        protected long idPricingRoundScale;
        protected string paramValueRef;
        protected string text;

        [DataProperty]
        public long ID_PRICING_CONDITION
        {
            get { return idPricingCondition; }
            set { idPricingCondition = value; }
        }

        [DataProperty]
        public Guid ID_PRICING_CONDITION_GLOBAL
        {
            get { return _idPricingConditionGlobal; }
            set { _idPricingConditionGlobal = value; }
        }

        [DataProperty]
        public long ID_PRICING_CONDITION_PARAM
        {
            get { return idPricingConditionParam; }
            set { idPricingConditionParam = value; }
        }

        [DataProperty]
        public string COMPARE_TYPE
        {
            get { return compareType; }
            set { compareType = value; }
        }

        [DataProperty]
        public decimal PARAM_VALUE
        {
            get { return paramValue; }
            set { paramValue = value; }
        }

        [DataProperty]
        public Guid PARAM_VALUE_GLOBAL
        {
            get { return paramValueGlobal; }
            set { paramValueGlobal = value; }
        }

        [DataProperty]
        public string PARAM_VALUE_CHAR
        {
            get { return paramValueChar; }
            set { paramValueChar = value; }
        }

        [DataProperty]
        public string PARAM_VALUE_REF
        {
            get { return paramValueRef; }
            set { paramValueRef = value; }
        }

        [DataProperty]
        public long ID_PRICING_ADPRICE_SCALE
        {
            get { return idPricingAdpriceScale; }
            set { idPricingAdpriceScale = value; }
        }

        [DataProperty]
        public long ID_PRICING_EXTREME_ADPRICE_SCHEMA
        {
            get { return idPricingExtremeAdpriceSchema; }
            set { idPricingExtremeAdpriceSchema = value; }
        }

        [DataProperty]
        public long ID_PRICING_MIN_ADPRICE_SCHEMA
        {
            get { return idPricingMinAdpriceSchema; }
            set { idPricingMinAdpriceSchema = value; }
        }

        [DataProperty]
        public long ID_PRICING_PRICE_CALC_SCHEMA
        {
            get { return idPricingPriceCalcSchema; }
            set { idPricingPriceCalcSchema = value; }
        }

        [DataProperty]
        public string TEXT
        {
            get { return text; }
            set
            {
                // Values longer than 497 characters are cut to 497 and given "...", so the stored
                // text is at most 500 characters. A 600-character value becomes 497 characters
                // plus the ellipsis, a value of exactly 497 stays whole, and null stays null.
                if(value != null)
                {
                    if (value.Length > 497)
                    {
                        text = value.Substring(0, 497) + "...";
                        return;
                    }
                    text = value;
                    return;
                }
                text = null;
            }
        }

        [DataProperty]
        public long ID_PRICING_ROUND_SCALE
        {
            get { return idPricingRoundScale; }
            set { idPricingRoundScale = value; }
        }

        /// <summary>
        /// Excluded from XML serialization; the string COMPARE_TYPE carries the value instead.
        /// </summary>
        [XmlIgnore]
        public EPricingCompareType CompareType
        {
            // An unset, empty or unknown COMPARE_TYPE code reads as PRICING_COMPARE_TYPE_EQUAL.
            // The getter therefore never throws, but it cannot tell an explicit EQUAL from a
            // missing code.
            get
            {
                EPricingCompareType type;
                if (EPricingCompareTypeDescription.TryParse(COMPARE_TYPE, out type))
                {
                    return type;
                }
                return EPricingCompareTypeDescription.Default;
            }
            // Stores the PRICING_COMPARE_TYPE_* code, the same text TryParse matches, so any of
            // the nine known types written here reads back unchanged.
            set { COMPARE_TYPE = EPricingCompareTypeDescription.ToCode(value); }
        }

        /// <summary>
        /// Kept out of XML serialization and out of ToXml. When it is non-empty, GetParams uses it
        /// in place of PARAM_VALUE.
        /// </summary>
        [XmlIgnore]
        public List<PRICING_CONDITION_IDS> Ids { get; set; }

        /// <summary>
        /// Writes all fourteen [DataProperty] columns as child nodes in a fixed order; CompareType
        /// and Ids are not written.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "ID_PRICING_CONDITION", ID_PRICING_CONDITION);
            Utils.AddNode(root, "ID_PRICING_CONDITION_GLOBAL", ID_PRICING_CONDITION_GLOBAL);
            Utils.AddNode(root, "ID_PRICING_CONDITION_PARAM", ID_PRICING_CONDITION_PARAM);
            Utils.AddNode(root, "ID_PRICING_ADPRICE_SCALE", ID_PRICING_ADPRICE_SCALE);
            Utils.AddNode(root, "ID_PRICING_EXTREME_ADPRICE_SCHEMA", ID_PRICING_EXTREME_ADPRICE_SCHEMA);
            Utils.AddNode(root, "ID_PRICING_PRICE_CALC_SCHEMA", ID_PRICING_PRICE_CALC_SCHEMA);
            Utils.AddNode(root, "ID_PRICING_ROUND_SCALE", ID_PRICING_ROUND_SCALE);
            Utils.AddNode(root, "ID_PRICING_MIN_ADPRICE_SCHEMA", ID_PRICING_MIN_ADPRICE_SCHEMA);
            Utils.AddNode(root, "COMPARE_TYPE", COMPARE_TYPE);
            Utils.AddNode(root, "PARAM_VALUE", PARAM_VALUE);
            Utils.AddNode(root, "PARAM_VALUE_REF", PARAM_VALUE_REF);
            Utils.AddNode(root, "PARAM_VALUE_GLOBAL", PARAM_VALUE_GLOBAL);
            Utils.AddNode(root, "PARAM_VALUE_CHAR", PARAM_VALUE_CHAR);
            Utils.AddNode(root, "TEXT", TEXT);
        }

        #region Equality members

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PRICING_CONDITION) obj);
        }

        /// <summary>
        /// The hash follows the numeric key, consistent with both Equals overloads.
        /// </summary>
        public override int GetHashCode()
        {
            return idPricingCondition.GetHashCode();
        }

        #endregion

        public string GetParams()
        {
            // With no Ids, the single decimal value is formatted with "#0", which rounds away the
            // fraction: 12.6 gives "13" and 0 gives "0".
            if (Ids == null || Ids.Count == 0)
            {
                return PARAM_VALUE.ToString("#0");
            }
            var builder = new StringBuilder();
            // Each id is quoted and followed by a comma, and TrimEnd removes only the trailing
            // one, so Ids with IdAsLong 3 and 7 give "'3','7'". IdAsLong is used here, not the
            // string ID or IdAsGuid.
            foreach (PRICING_CONDITION_IDS id in Ids)
            {
                builder.Append(string.Format("'{0}',", id.IdAsLong));
            }
            return builder.ToString().TrimEnd(',');
        }

        #region IEquatable<PRICING_CONDITION> Members

        public bool Equals(PRICING_CONDITION other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return idPricingCondition == other.idPricingCondition;
        }

        #endregion
    }
}
