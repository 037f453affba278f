/*
 * A placeholder raw field with an empty name and an "undefined" description.
 */
using System;

using ralraRex.MetaData.Core;

namespace ralraRex.GenericInvoiceLoader
{
    public class RawFieldNull<T> : RawField<T>
        where T : IField, new()
    {
        public RawFieldNull() : base(String.Empty, "<Не определено>")
        {
        }
    }
}
