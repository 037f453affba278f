/*
 * Holds one validation result: an identifier, a field name, a message and an empty flag.
 */
using System;

namespace ralraRex.ImportRemains.Client.Client
{
    internal class CellValidationArgs
    {
        public Guid Id { get; set; }
        public string FieldName { get; set; }
        public string Message { get; set; }
        public bool Empty { get; set; }
    }
}
