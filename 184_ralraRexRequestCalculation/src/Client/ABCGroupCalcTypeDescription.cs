/*
 * Pairs an ABC grouping calculation type with a fixed Russian display label. The type can then be
 * shown in lists, while equality still compares only the wrapped type.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client;

namespace ralraRex.Request.Calculation.Client
{
    public class ABCGroupCalcTypeDescription : IEquatable<ABCGroupCalcTypeDescription>, IEquatable<ABCGroupCalcType>
    {
        private string description;
        private ABCGroupCalcType type;

        public string Desscription
        {
            get { return description; }
        }
        public ABCGroupCalcType Type
        {
            get { return type; }
        }

        /// <summary>
        /// The label is chosen once, here. A type outside the three handled cases leaves
        /// description null, so ToString then returns null.
        /// </summary>
        public ABCGroupCalcTypeDescription(ABCGroupCalcType type)
        {
            this.type = type;
            switch (type)
            {
                case ralraRex.Dictionary.Client.ABCGroupCalcType.Qty: description = "от количества продаж"; break;
                case ralraRex.Dictionary.Client.ABCGroupCalcType.Profit: description = "от прибыли"; break;
                case ralraRex.Dictionary.Client.ABCGroupCalcType.Sum: description = "от суммы продаж"; break;
                default: break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        #region IEquatable<ABCGroupCalcTypeDescription> Members

        /// <summary>
        /// Two wrappers are equal when their types match, whatever their labels. Any other object,
        /// including a boxed bare ABCGroupCalcType, falls back to object reference equality and so
        /// gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ABCGroupCalcTypeDescription)
            {
                ABCGroupCalcTypeDescription other = (ABCGroupCalcTypeDescription)obj;
                return other.type == this.type;
            }
            else return base.Equals(obj);
        }

        public bool Equals(ABCGroupCalcTypeDescription other)
        {
            return (type == other.type);
        }

        /// <summary>
        /// Compares the wrapped type directly with a bare enum value, without building a wrapper
        /// first.
        /// </summary>
        public bool Equals(ABCGroupCalcType other)
        {
            return (type == other);
        }

        #endregion
    }
}
