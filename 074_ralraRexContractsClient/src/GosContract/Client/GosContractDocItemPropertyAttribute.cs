/*
 * Marks a property with a GosContractDocItemPropertyKind, which
 * GosContractDocValidator.ValidateItem reads by reflection to choose that field's check.
 */
using System;

namespace ralraRex.Contracts.Client.GosContract.Client
{
    public class GosContractDocItemPropertyAttribute : Attribute
    {
        private readonly GosContractDocItemPropertyKind _kind;

        public GosContractDocItemPropertyKind Kind
        {
            get { return _kind; }
        }

        public GosContractDocItemPropertyAttribute(GosContractDocItemPropertyKind kind)
        {
            _kind = kind;
        }
    }
}
