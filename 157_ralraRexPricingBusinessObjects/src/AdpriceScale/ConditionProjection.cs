/*
 * Holds one condition of an adprice scale projection: a field name, the condition text with its
 * bracketed field prefix removed, and a decimal value. Equality and hashing use Name alone.
 */
using System;

namespace ralraRex.Pricing.BusinessObjects.AdpriceScale
{
    public class ConditionProjection
    {
        private string _text;

        public string FieldName
        {
            // Wraps Name in brackets, the same form that the Text setter strips from the front of
            // a condition.
            get { return string.Format("[{0}]", Name); }
        }

        public string Name { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if(string.IsNullOrEmpty(value))
                    return;
                // Удаляем имя поля из текста условия, которое формируется следующим образом: [ИмяПоля] ТекстУсловия
                int rb = value.IndexOf("]", StringComparison.Ordinal);
                // Only the text after the first ']' is kept and trimmed, so "[PRICE] > 10" becomes
                // "> 10". A value with no ']' or ending in ']' is stored unchanged.
                if (rb >= 0 && rb + 1 < value.Length)
                {
                    _text = value.Substring(rb + 1).Trim();
                }
            }
        }

        public decimal Value { get; set; }

        protected bool Equals(ConditionProjection other)
        {
            // Text and Value are ignored, so two conditions on the same field are equal, matching
            // GetHashCode.
            return string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ConditionProjection) obj);
        }

        public override int GetHashCode()
        {
            return (Name != null ? Name.GetHashCode() : 0);
        }
    }
}
