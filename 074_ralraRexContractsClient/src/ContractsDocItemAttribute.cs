/*
 * Attribute that tags a member with a single ContractsDocItemField value, set in the constructor
 * and exposed read-only through Field.
 */
using System;

namespace ralraRex.Contracts.Client
{
    public class ContractsDocItemAttribute : Attribute
    {
        ContractsDocItemField field;

        public ContractsDocItemField Field
        {
            get { return field; }
        }

        public ContractsDocItemAttribute (ContractsDocItemField field)
        {
            this.field = field;
        }
    }
}
