/*
 * Describes one condition parameter: a name, a PARAM_TYPE code, and a TABLE_NAME and FIELD_NAME.
 * Unlike the other row classes it does not derive from BusinessObject, yet it still marks its
 * columns with [DataProperty] and writes them through ToXml. ValidOperators builds the comparison
 * choices a parameter allows from its PARAM_TYPE and NAME, and GetPluginCode turns the table name
 * into a plugin code. Equality and hashing use only ID_PRICING_CONDITION_PARAM.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.BusinessObjects
{
	public class PRICING_CONDITION_PARAM : IEquatable<PRICING_CONDITION_PARAM>
	{
		/// <summary>
		/// Each new instance gets a fresh GUID until ID_PRICING_CONDITION_PARAM_GLOBAL is assigned;
		/// that property has no [DataProperty] attribute.
		/// </summary>
		protected Guid idPricingConditionParamGlobal = Guid.NewGuid();
		protected string description;
		protected string fieldName;
		protected long idPricingConditionParam;
		protected string name;
		protected string paramType;
		protected string tableName;

        public Guid ID_PRICING_CONDITION_PARAM_GLOBAL
        {
            get { return idPricingConditionParamGlobal; }
            set { idPricingConditionParamGlobal = value; }
        }

		[DataProperty]
        public long ID_PRICING_CONDITION_PARAM
		{
			get { return idPricingConditionParam; }
			set { idPricingConditionParam = value; }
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
	    public string PARAM_TYPE
	    {
	      get { return paramType; }
          set { paramType = value; }
	    }

		[DataProperty]
		public string TABLE_NAME
		{
			get { return tableName; }
			set { tableName = value; }
		}

		[DataProperty]
		public string FIELD_NAME
		{
			get { return fieldName; }
			set { fieldName = value; }
		}

		/// <summary>
		/// Writes five columns plus the global GUID; the numeric ID_PRICING_CONDITION_PARAM is not
		/// written.
		/// </summary>
		public void ToXml(System.Xml.XmlNode root)
		{
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
			Utils.AddNode(root, "PARAM_TYPE", PARAM_TYPE);
			Utils.AddNode(root, "TABLE_NAME", TABLE_NAME);
			Utils.AddNode(root, "FIELD_NAME", FIELD_NAME);
            Utils.AddNode(root, "ID_PRICING_CONDITION_PARAM_GLOBAL", ID_PRICING_CONDITION_PARAM_GLOBAL);
		}

		#region Equality members

		public override bool Equals(object obj)
		{
			if(ReferenceEquals(null, obj)) return false;
			if(ReferenceEquals(this, obj)) return true;
			if(obj.GetType() != GetType()) return false;
			return Equals((PRICING_CONDITION_PARAM)obj);
		}

		public override int GetHashCode()
		{
			return idPricingConditionParam.GetHashCode();
		}

		#endregion

        /// <summary>
        /// Known PARAM_TYPE values. Of these, only TypeRef changes what ValidOperators returns, and
        /// TypeDecimal is the type Default uses.
        /// </summary>
        public static string TypeRef = "ref";
        public static string TypeDecimal = "float";
        public static string TypeBool = "bit";

        /// <summary>
        /// The comparison operators under the names the supplier checks' expression builder uses.
        /// </summary>
        public const EPricingCompareType CompareTypeEquals = EPricingCompareType.PRICING_COMPARE_TYPE_EQUAL;
        public const EPricingCompareType CompareTypeGreater = EPricingCompareType.PRICING_COMPARE_TYPE_GREATER;
        public const EPricingCompareType CompareTypeGreaterEquals = EPricingCompareType.PRICING_COMPARE_TYPE_GREATER_OR_EQUAL;
        public const EPricingCompareType CompareTypeLess = EPricingCompareType.PRICING_COMPARE_TYPE_LESS;
        public const EPricingCompareType CompareTypeLessEquals = EPricingCompareType.PRICING_COMPARE_TYPE_LESS_OR_EQUAL;
        public const EPricingCompareType CompareTypeNotEquals = EPricingCompareType.PRICING_COMPARE_TYPE_NOT_EQUAL;
        public const EPricingCompareType CompareTypeEqualsAny = EPricingCompareType.PRICING_COMPARE_TYPE_IN;
        public const EPricingCompareType CompareTypeNotEqualsAny = EPricingCompareType.PRICING_COMPARE_TYPE_NOT_IN;
        public const EPricingCompareType CompareTypeInclusion = EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF;

        /// <summary>
        /// A shared parameter of type "float" with no name or table, so ValidOperators on it gives
        /// just the six base operators.
        /// </summary>
        public static readonly PRICING_CONDITION_PARAM Default = new PRICING_CONDITION_PARAM() { PARAM_TYPE = TypeDecimal };

        /// <summary>
        /// Instance shortcut to the static overload, passing this parameter.
        /// </summary>
        public List<EPricingCompareType> ValidOperators()
        {
            return ValidOperators(this);
        }

        public static List<EPricingCompareType> ValidOperators(PRICING_CONDITION_PARAM param)
        {
            // A new list is built on every call, so callers may change it freely. These six
            // operators apply to every parameter, including a null one.
            var compareTypeDescriptions = new List<EPricingCompareType>
            {
                EPricingCompareType.PRICING_COMPARE_TYPE_EQUAL,
                EPricingCompareType.PRICING_COMPARE_TYPE_GREATER,
                EPricingCompareType.PRICING_COMPARE_TYPE_GREATER_OR_EQUAL,
                EPricingCompareType.PRICING_COMPARE_TYPE_LESS,
                EPricingCompareType.PRICING_COMPARE_TYPE_LESS_OR_EQUAL,
                EPricingCompareType.PRICING_COMPARE_TYPE_NOT_EQUAL
            };
            // PARAM_TYPE must equal "ref" exactly, including case, to add IN and NOT_IN.
            if (param != null && param.PARAM_TYPE == TypeRef)
            {
                compareTypeDescriptions.Add(EPricingCompareType.PRICING_COMPARE_TYPE_IN);
                compareTypeDescriptions.Add(EPricingCompareType.PRICING_COMPARE_TYPE_NOT_IN);
            }
            // Only the names CONTRACTOR and CONTRACTOR_GROUP, matched exactly, add CHILD_OF. A ref
            // parameter named CONTRACTOR therefore gets all nine operators, while a float one
            // named CONTRACTOR gets seven.
            if (param != null && (param.NAME == "CONTRACTOR" || param.NAME == "CONTRACTOR_GROUP"))
            {
                compareTypeDescriptions.Add(EPricingCompareType.PRICING_COMPARE_TYPE_CHILD_OF);
            }
            return compareTypeDescriptions;
        }

        public string GetPluginCode()
        {
            // Only the table GOODS is renamed, to GOODS2; any other name, including null, passes
            // through unchanged.
            return TABLE_NAME == "GOODS" ? "GOODS2" : TABLE_NAME;
        }

        #region IEquatable<PRICING_CONDITION_PARAM> Members

        /// <summary>
        /// Identity is the numeric key; name, type and table are not compared.
        /// </summary>
        public bool Equals(PRICING_CONDITION_PARAM other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return idPricingConditionParam == other.idPricingConditionParam;
        }

        #endregion
    }
}
