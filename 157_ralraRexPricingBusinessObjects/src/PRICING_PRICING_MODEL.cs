/*
 * Holds the settings of one pricing model as get/set properties over protected fields, most marked
 * DataProperty. The settings cover ADPRICE percentages and their ZHNVLS variants, NDS flags,
 * last-price ranges and revaluation limits. They also cover IDs of the rounding schema and of
 * several schema types. No setter validates or links values; the object only stores them. ToXml
 * writes most settings as child nodes of a given XML node. Identity for Equals and GetHashCode
 * rests on ID_PRICING_PRICING_MODEL alone.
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
	/// Схема прайсинговой модели.
	/// </summary>
    [Serializable()] 
	public class PRICING_PRICING_MODEL : BusinessObject, IEquatable<PRICING_PRICING_MODEL>
	{
        
            ///<summary>
            /// TAB_ORDER
            ///</summary>
            [DataProperty]
            
            public string TAB_ORDER 
            { 
                get { return tabOrder; }
                set { tabOrder = value; }
            }
        
            ///<summary>
            /// EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE
            ///</summary>
            [DataProperty]
            
            public bool EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE 
            { 
                get { return extremeAdpriceIncludeSupplierAdprice; }
                set { extremeAdpriceIncludeSupplierAdprice = value; }
            }
        
            ///<summary>
            /// USE_AP
            ///</summary>
            [DataProperty]
            
            public bool USE_AP 
            { 
                get { return useAp; }
                set { useAp = value; }
            }
        
            ///<summary>
            /// ALLOW_USE_ZERO_ADPRICE
            ///</summary>
            [DataProperty]
            
            public bool ALLOW_USE_ZERO_ADPRICE 
            { 
                get { return allowUseZeroAdprice; }
                set { allowUseZeroAdprice = value; }
            }
        

        /// <summary>
        /// Backing fields carry C# defaults (0, false, null) on a new instance, except priceType,
        /// which starts true.
        /// </summary>
        protected decimal adpricePercentDf;
        protected decimal adpricePercentDfZhnvls;
        protected bool allowRevaluateAboveApmaxadprice;
        protected bool allowRevaluateBelowApminadprice;
        protected bool calcSupplierPriceFromSum;
        protected bool denyRevaluateBelowMinadprice;
        protected string description;
        protected bool extremeAdpriceIncludeSupplierAdprice;
        protected decimal extremePriceDelta;
        protected long idPricingAdpriceScaleType;
        protected long idPricingExtremeAdpriceSchemaType;
        protected long idPricingMinAdpriceSchemaType;
        protected long idPricingPriceCalcSchemaType;
        protected long idPricingPricingModel;
        protected long idPricingRoundSchema;
        protected bool includeSupplierNds;
        protected decimal lastPriceRangeFrom;
        protected decimal lastPriceRangeTo;
        protected decimal lastPriceSupRangeFrom;
        protected decimal lastPriceSupRangeTo;
        protected decimal maxAdpicePercentDf;
        protected decimal maxAdpicePercentDfZhnvls;
        protected string name;
        protected int priceSelectRule;
        protected decimal revaluationMinadprice;
        protected string tabOrder;
    protected bool priceType = true;
        protected bool useAp;
        protected bool useLastPrice;
        protected bool useLastPriceRange;
        protected bool useLastPriceSupRange;
        protected bool useRetailNds;
        protected int colorPriceSupOutRange;
         protected bool allowUseZeroAdprice;

#region Свойства

        /// <summary>
        /// Equals and GetHashCode compare only this field; every other setting is ignored for
        /// identity.
        /// </summary>
        [DataProperty]
		public long ID_PRICING_PRICING_MODEL 
        { 
            get { return idPricingPricingModel; }
            set { idPricingPricingModel = value; }
        }

		[DataProperty]
		public string NAME 
        { 
            get { return name; } 
            set { name = value; }
        }

		[DataProperty]
		public string DESCRIPTION 
        { 
            get { return description; } 
            set { description = value; }
        }

		[DataProperty]
		public bool USE_LAST_PRICE 
        { 
            get { return useLastPrice; } 
            set { useLastPrice = value; }
        }

		[DataProperty]
		public decimal EXTREME_PRICE_DELTA 
        { 
            get { return extremePriceDelta; } 
            set { extremePriceDelta = value; }
        }

		[DataProperty]
		public decimal ADPRICE_PERCENT_DF 
        { 
            get { return adpricePercentDf; } 
            set { adpricePercentDf = value; }
        }

		/// <summary>
		/// Each ADPRICE percentage has a ZHNVLS counterpart stored in its own field, and setting
		/// one leaves the other unchanged.
		/// </summary>
		[DataProperty]
		public decimal ADPRICE_PERCENT_DF_ZHNVLS 
        { 
            get { return adpricePercentDfZhnvls; } 
            set { adpricePercentDfZhnvls = value; }
        }

		[DataProperty]
		public decimal MAX_ADPICE_PERCENT_DF 
        { 
            get { return maxAdpicePercentDf; } 
            set { maxAdpicePercentDf = value; }
        }

		[DataProperty]
		public decimal MAX_ADPICE_PERCENT_DF_ZHNVLS 
        { 
            get { return maxAdpicePercentDfZhnvls; } 
            set { maxAdpicePercentDfZhnvls = value; }
        }

		[DataProperty]
		public bool CALC_SUPPLIER_PRICE_FROM_SUM 
        { 
            get { return calcSupplierPriceFromSum; } 
            set { calcSupplierPriceFromSum = value; }
        }

		[DataProperty]
		public bool INCLUDE_SUPPLIER_NDS 
        { 
            get { return includeSupplierNds; } 
            set { includeSupplierNds = value; }
        }

		[DataProperty]
		public bool USE_RETAIL_NDS 
        { 
            get { return useRetailNds; } 
            set { useRetailNds = value; }
        }


		/// <summary>
		/// Shares its name with the key of PRICING_ROUND_SCHEMA and with the schema reference on
		/// PRICING_ROUND_SCALE.
		/// </summary>
		[DataProperty]
		public long ID_PRICING_ROUND_SCHEMA 
        { 
            get { return idPricingRoundSchema; } 
            set { idPricingRoundSchema = value; }
        }

		[DataProperty]
		public long ID_PRICING_ADPRICE_SCALE_TYPE 
        { 
            get { return idPricingAdpriceScaleType; } 
            set { idPricingAdpriceScaleType = value; }
        }

        [DataProperty]
        public long ID_PRICING_PRICE_CALC_SCHEMA_TYPE
        {
            get { return idPricingPriceCalcSchemaType; }
            set { idPricingPriceCalcSchemaType = value; }
        }

		[DataProperty]
		public long ID_PRICING_EXTREME_ADPRICE_SCHEMA_TYPE 
        { 
            get { return idPricingExtremeAdpriceSchemaType; } 
            set { idPricingExtremeAdpriceSchemaType = value; }
        }

		[DataProperty]
		public long ID_PRICING_MIN_ADPRICE_SCHEMA_TYPE 
        { 
            get { return idPricingMinAdpriceSchemaType; } 
            set { idPricingMinAdpriceSchemaType = value; }
        }

        /// <summary>
        /// Defaults to true through the field initializer, unlike the other flags, so ToXml on a
        /// fresh model writes true here.
        /// </summary>
        [DataProperty]
        public bool PRICE_TYPE
        {
            get { return priceType; }
            set { priceType = value; }
        }


		[DataProperty]
		public bool USE_LAST_PRICE_RANGE 
        { 
            get { return useLastPriceRange; } 
            set { useLastPriceRange = value; }
        }

		/// <summary>
		/// The setters accept any pair; nothing here keeps FROM at or below TO.
		/// </summary>
		[DataProperty]
		public decimal LAST_PRICE_RANGE_FROM 
        { 
            get { return lastPriceRangeFrom; } 
            set { lastPriceRangeFrom = value; }
        }

		[DataProperty]
		public decimal LAST_PRICE_RANGE_TO 
        { 
            get { return lastPriceRangeTo; } 
            set { lastPriceRangeTo = value; }
        }

		[DataProperty]
		public bool USE_LAST_PRICE_SUP_RANGE 
        { 
            get { return useLastPriceSupRange; } 
            set { useLastPriceSupRange = value; }
        }

		/// <summary>
		/// This SUP pair is unchecked in the same way as the last-price range.
		/// </summary>
		[DataProperty]
		public decimal LAST_PRICE_SUP_RANGE_FROM 
        { 
            get { return lastPriceSupRangeFrom; } 
            set { lastPriceSupRangeFrom = value; }
        }

		[DataProperty]
		public decimal LAST_PRICE_SUP_RANGE_TO 
        { 
            get { return lastPriceSupRangeTo; } 
            set { lastPriceSupRangeTo = value; }
        }

		/// <summary>
		/// The revaluation flags and REVALUATION_MINADPRICE are independent fields, and nothing
		/// here resolves ALLOW and DENY flags set together.
		/// </summary>
		[DataProperty]
		public bool ALLOW_REVALUATE_BELOW_APMINADPRICE 
        { 
            get { return allowRevaluateBelowApminadprice; } 
            set { allowRevaluateBelowApminadprice = value; }
        }

		[DataProperty]
		public bool ALLOW_REVALUATE_ABOVE_APMAXADPRICE 
        { 
            get { return allowRevaluateAboveApmaxadprice; } 
            set { allowRevaluateAboveApmaxadprice = value; }
        }

		[DataProperty]
		public bool DENY_REVALUATE_BELOW_MINADPRICE 
        { 
            get { return denyRevaluateBelowMinadprice; } 
            set { denyRevaluateBelowMinadprice = value; }
        }

		[DataProperty]
		public decimal REVALUATION_MINADPRICE 
        { 
            get { return revaluationMinadprice; } 
            set { revaluationMinadprice = value; }
        }

		/// <summary>
		/// Raw integer form of the rule; PriceSelectRule reads and writes the same field through
		/// TypePriceSelectRule.
		/// </summary>
		[DataProperty]
		public int PRICE_SELECT_RULE 
        { 
            get { return priceSelectRule; } 
            set { priceSelectRule = value; }
        }

         /// <summary>
         /// Casts without checking. A new model's field is 0, which yields a value that is neither
         /// UseMin (1) nor UseMax (2). Any integer set through PRICE_SELECT_RULE comes back cast
         /// unchanged. This wrapper carries no DataProperty mark.
         /// </summary>
         public TypePriceSelectRule PriceSelectRule
         {
             get { return (TypePriceSelectRule)priceSelectRule; }
             set { priceSelectRule = (int)value; }
         }

        /// <summary>
        /// Stored as a plain int with no colour type or range check.
        /// </summary>
        [DataProperty]
        public int COLOR_PRICE_SUP_OUT_RANGE
        {
            get { return colorPriceSupOutRange; }
            set { colorPriceSupOutRange = value; }
        }
#endregion
        /// <summary>
        /// Appends one child per setting in the order of the calls below. ID_PRICING_PRICING_MODEL
        /// and the five other ID properties are not written, so the nodes carry no links to the
        /// rounding schema or the schema types.
        /// </summary>
        public void ToXml(XmlNode root)
        {
            Utils.AddNode(root, "NAME", NAME);
            Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
            Utils.AddNode(root, "USE_LAST_PRICE", USE_LAST_PRICE);
            Utils.AddNode(root, "EXTREME_PRICE_DELTA", EXTREME_PRICE_DELTA);
            Utils.AddNode(root, "ADPRICE_PERCENT_DF", ADPRICE_PERCENT_DF);
            Utils.AddNode(root, "ADPRICE_PERCENT_DF_ZHNVLS", ADPRICE_PERCENT_DF_ZHNVLS);
            Utils.AddNode(root, "MAX_ADPICE_PERCENT_DF", MAX_ADPICE_PERCENT_DF);
            Utils.AddNode(root, "MAX_ADPICE_PERCENT_DF_ZHNVLS", MAX_ADPICE_PERCENT_DF_ZHNVLS);
            Utils.AddNode(root, "CALC_SUPPLIER_PRICE_FROM_SUM", CALC_SUPPLIER_PRICE_FROM_SUM);
            Utils.AddNode(root, "INCLUDE_SUPPLIER_NDS", INCLUDE_SUPPLIER_NDS);
            Utils.AddNode(root, "USE_RETAIL_NDS", USE_RETAIL_NDS);
            Utils.AddNode(root, "PRICE_TYPE", PRICE_TYPE);
            Utils.AddNode(root, "USE_AP", USE_AP);
            Utils.AddNode(root, "ALLOW_USE_ZERO_ADPRICE", ALLOW_USE_ZERO_ADPRICE);
            // From here most calls read fields directly; each matching property only returns its
            // field, so the output is the same.
            Utils.AddNode(root, "EXTREME_ADPRICE_INCLUDE_SUPPLIER_ADPRICE", extremeAdpriceIncludeSupplierAdprice);
            Utils.AddNode(root, "TAB_ORDER", TAB_ORDER);
            Utils.AddNode(root, "USE_LAST_PRICE_RANGE", useLastPriceRange);
            Utils.AddNode(root, "LAST_PRICE_RANGE_FROM", lastPriceRangeFrom);
            Utils.AddNode(root, "LAST_PRICE_RANGE_TO", lastPriceRangeTo);
            Utils.AddNode(root, "USE_LAST_PRICE_SUP_RANGE", useLastPriceSupRange);
            Utils.AddNode(root, "LAST_PRICEE_SUP_RANGE_FROM", lastPriceSupRangeFrom);
            Utils.AddNode(root, "LAST_PRICEE_SUP_RANGE_TO", lastPriceSupRangeTo);
            Utils.AddNode(root, "ALLOW_REVALUATE_BELOW_APMINADPRICE", allowRevaluateBelowApminadprice);
            Utils.AddNode(root, "ALLOW_REVALUATE_ABOVE_APMAXADPRICE", allowRevaluateAboveApmaxadprice);
            Utils.AddNode(root, "DENY_REVALUATE_BELOW_MINADPRICE", denyRevaluateBelowMinadprice);
            Utils.AddNode(root, "REVALUATION_MINADPRICE", revaluationMinadprice);
            // Passes the raw integer field rather than the TypePriceSelectRule property.
            Utils.AddNode(root, "PRICE_SELECT_RULE", priceSelectRule);
            Utils.AddNode(root, "COLOR_PRICE_SUP_OUT_RANGE", colorPriceSupOutRange);

        }

        /// <summary>
        /// Requires the exact same runtime type, so a derived-class instance never equals a
        /// base-class instance with the same ID. This keeps the comparison symmetric.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PRICING_PRICING_MODEL)obj);
        }

        /// <summary>
        /// Uses the mutable ID. Changing ID_PRICING_PRICING_MODEL while the model sits in a
        /// hash-based collection leaves it under the old hash, where lookups no longer find it.
        /// </summary>
        public override int GetHashCode()
        {
            return idPricingPricingModel.GetHashCode();
        }

        /// <summary>
        /// Compares only IDs: two new models both at ID 0 are equal whatever their names, and two
        /// models with ID 5 are equal even if every other setting differs. Unlike Equals(object),
        /// this overload does not check runtime types.
        /// </summary>
        public bool Equals(PRICING_PRICING_MODEL other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return idPricingPricingModel == other.idPricingPricingModel;
        }
    }
}
