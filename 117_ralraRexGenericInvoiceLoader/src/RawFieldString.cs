/*
 * Marks a raw field as text, only forwarding name and description to the base.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class RawFieldString<T> : RawField<T>
        where T : IField, new()
    {
        public RawFieldString(string name, string description)
            : base(name, description)
        {
        }
    }
}
