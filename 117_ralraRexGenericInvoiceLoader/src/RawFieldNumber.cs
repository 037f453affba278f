/*
 * Marks a raw field as numeric, only forwarding name and description to the base.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class RawFieldNumber<T> : RawField<T>
        where T : IField, new()
    {
        public RawFieldNumber(string name, string description)
            : base(name, description)
        {
        }
    }
}
