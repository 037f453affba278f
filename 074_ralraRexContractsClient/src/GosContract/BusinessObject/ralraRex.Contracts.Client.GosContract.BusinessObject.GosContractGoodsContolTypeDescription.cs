/*
 * Maps each goods control type to a short code and a display text, and parses codes back into
 * types. The code is what GOS_CONTRACT_GOODS stores and serializes, and the description is what it
 * shows. Equality and hashing use only the control type.
 */
using System;
using System.ComponentModel;

namespace ralraRex.Contracts.Client.GosContract.BusinessObject
{
    public class GosContractGoodsContolTypeDescription
    {
        private readonly GosContractGoodsContolType _controlType;
        private readonly string _code;
        private readonly string _description;
        /// <summary>
        /// Only LS, TN and MNN are handled; any other value throws. Every value that Enum.GetValues
        /// returns must therefore have a case here, or both this constructor and ParseOrDefault
        /// will throw.
        /// </summary>
        public GosContractGoodsContolTypeDescription(GosContractGoodsContolType controlType)
        {
            _controlType = controlType;
            switch (_controlType)
            {
                case GosContractGoodsContolType.LS:
                    _code = "LS";
                    _description = "ЛС";
                    break;
                case GosContractGoodsContolType.TN:
                    _code = "TN";
                    _description = "ТН";
                    break;
                case GosContractGoodsContolType.MNN:
                    _code = "MNN";
                    _description = "МНН";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// LS is the fallback for empty or unrecognised codes in ParseOrDefault.
        /// </summary>
        public static GosContractGoodsContolType Default
        {
            get { return GosContractGoodsContolType.LS; }
        }
        /// <summary>
        /// Upper-cases the input, then builds a description for each enum value and compares its
        /// code. For example, "tn" becomes "TN" and matches TN, while "xyz" matches nothing and
        /// gives LS.
        /// </summary>
        public static GosContractGoodsContolType ParseOrDefault(string value)
        {
            if (String.IsNullOrEmpty(value))
                return Default;
            value = value.ToUpper();
            var all = Enum.GetValues(typeof (GosContractGoodsContolType));
            foreach (GosContractGoodsContolType type in all)
            {
                var decript = new GosContractGoodsContolTypeDescription(type);
                if (decript.Code == value)
                    return type;
            }
            return Default;
        }
        public GosContractGoodsContolType ControlType
        {
            get { return _controlType; }
        }
        public string Code
        {
            get { return _code; }
        }
        public string Description
        {
            get { return _description; }
        }
        /// <summary>
        /// Two descriptions are equal when their control types match; any other object falls back
        /// to reference equality. GetHashCode hashes the same field, so it stays consistent with
        /// Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as GosContractGoodsContolTypeDescription;
            return other != null ? other._controlType == _controlType : base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return _controlType.GetHashCode();
        }
        /// <summary>
        /// Returns the display text, so lists and bindings that call ToString show the readable
        /// name.
        /// </summary>
        public override string ToString()
        {
            return _description;
        }
    }
}
