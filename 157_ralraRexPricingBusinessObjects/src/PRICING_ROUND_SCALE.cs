/*
 * Holds one element of a rounding schema: codes for the rounding method and precision, a scaling
 * flag, a priority, a condition method text and a key linking it to its schema. The codes are kept
 * as strings, and the TryParse methods of the Description classes turn them into enum values. A
 * per-instance Guid gives a second identity, while Equals uses the numeric ID.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
    /// <summary>
    /// Элемент схемы округления.
    /// </summary>
    public class PRICING_ROUND_SCALE : BusinessObject, IEquatable<PRICING_ROUND_SCALE>
    {

        #region Свойства

        [DataProperty]
        public long ID_PRICING_ROUND_SCALE
        {
            get { return idPricingRoundScale; }
            set { idPricingRoundScale = value; }
        }

        /// <summary>
        /// Holds a code string, not an enum; ERoundMethodDescription.TryParse maps it back and
        /// returns false with MATH for unknown or null text.
        /// </summary>
        [DataProperty]
        public string CODE_PRICING_ROUND_METHOD
        {
            get { return codePricingRoundMethod; }
            set { codePricingRoundMethod = value; }
        }

        /// <summary>
        /// ERoundPrecisionDescription.TryParse matches only the code form, such as
        /// PRICING_ROUND_PRECISION_TO_.05, not the member name PRICING_ROUND_PRECISION_TO005.
        /// </summary>
        [DataProperty]
        public string CODE_PRICING_ROUND_PRECISION
        {
            get { return codePricingRoundPrecision; }
            set { codePricingRoundPrecision = value; }
        }

        [DataProperty]
        public long ID_PRICING_ROUND_SCHEMA
        {
            get { return idPricingRoundSchema; }
            set { idPricingRoundSchema = value; }
        }

        [DataProperty]
        public bool ROUND_SCALING
        {
            get { return roundScaling; }
            set { roundScaling = value; }
        }

        ///<summary>
        /// PRIORITY
        ///</summary>
        [DataProperty]

        public int PRIORITY
        {
            get { return priority; }
            set { priority = value; }
        }

        ///<summary>
        /// CONDITION_METHOD
        ///</summary>
        [DataProperty]

        public string CONDITION_METHOD
        {
            get { return conditionMethod; }
            set { conditionMethod = value; }
        }

        
        /// <summary>
        /// A fixed static pair, one-kopeck precision and rounding down, shared by all instances and
        /// not stored per element.
        /// </summary>
        public static ERoundPrecision ScalingPrecision { get { return ERoundPrecision.PRICING_ROUND_PRECISION_TO001; } }
        public static ERoundMethod ScalingMethod { get { return ERoundMethod.PRICING_ROUND_TYPE_DOWN; } }

        protected long idPricingRoundScale;
        protected string codePricingRoundMethod;
        protected string codePricingRoundPrecision;
        protected long idPricingRoundSchema;
        protected bool roundScaling;
		protected int priority;
		protected string conditionMethod;
        /// <summary>
        /// Each new instance draws a fresh random Guid, so two unsaved elements share one only if
        /// the setter copies it.
        /// </summary>
        protected Guid idPricingRoundScaleGlobal = Guid.NewGuid();


        [DataProperty]
        public Guid ID_PRICING_ROUND_SCALE_GLOBAL
        {
            get { return idPricingRoundScaleGlobal; }
            set { idPricingRoundScaleGlobal = value; }
        }

        #endregion
        /// <summary>
        /// Omits ID_PRICING_ROUND_SCALE and ID_PRICING_ROUND_SCHEMA, leaving the Guid as the
        /// element's identity in the XML.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "CODE_PRICING_ROUND_METHOD", CODE_PRICING_ROUND_METHOD);
            Utils.AddNode(root, "CODE_PRICING_ROUND_PRECISION", CODE_PRICING_ROUND_PRECISION);
            Utils.AddNode(root, "ROUND_SCALING", ROUND_SCALING);
            Utils.AddNode(root, "PRIORITY", PRIORITY);
            Utils.AddNode(root, "CONDITION_METHOD", CONDITION_METHOD);
            Utils.AddNode(root, "ID_PRICING_ROUND_SCALE_GLOBAL", ID_PRICING_ROUND_SCALE_GLOBAL);
        }

        /// <summary>
        /// Compares numeric IDs only: two new elements both at ID 0 are equal even though their
        /// Guids differ, and priority and codes never matter.
        /// </summary>
        public bool Equals(PRICING_ROUND_SCALE other)
        {
            if (this.ID_PRICING_ROUND_SCALE == other.ID_PRICING_ROUND_SCALE) return true;
            return false;
        }
    }
}
