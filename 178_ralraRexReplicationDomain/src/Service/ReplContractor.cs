/*
 * Pairs a contractor's global Guid with its text global code.
 */
using System;

namespace ralraRex.Replication.Domain.Service
{
    public class ReplContractor
    {
        public Guid ID_CONTRACTOR_GLOBAL { get; set; }
        public string GLOBAL_CODE { get; set; }
    }
}
