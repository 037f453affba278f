/*
 * Untyped base that lets values of different types be handled alike.
 */
using System;

namespace ralraRex.Dictionary.Client.MarketContract.Plan
{
    public abstract class PlanParameterValue
    {
        public abstract object Value { get; set; }
        public abstract Type ValueType { get; }
    }
}
