/*
 * Typed plan parameter value: stores the value as T and reports typeof(T) as ValueType.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    internal class PlanParameterValue<T> : PlanParameterValue
    {
        private T _value;

        [XmlProperty]
        public override object Value
        {
            get { return _value; }
            // ChangeType lets, for example, an int be stored into a decimal slot.
            set { _value = (T) Convert.ChangeType(value, typeof (T)); }
        }

        public override Type ValueType
        {
            get { return typeof (T); }
        }
    }
}
