/*
 * Marks a raw field as a date, adding nothing beyond the base constructor.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class RawFieldDate<T> : RawField<T>
        where T : IField, new()
    {
        public RawFieldDate(string name, string description)
            : base(name, description)
        {
        }
    }
}
