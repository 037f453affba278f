/*
 * Serializable data holder with two Guid keys, a short DAYS count, a decimal KOEFF_VALUE and
 * nullable deletion and modification timestamps; it has no behavior.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Server
{
    [Serializable]
    public class CONTRACTOR_GROUP_KISG
    {
        public Guid ID_CONTRACTOR_GROUP_KISG_GLOBAL { get; set; }
        public Guid ID_CONTRACTOR_GROUP_GLOBAL { get; set; }
        public short DAYS { get; set; }
        public decimal KOEFF_VALUE { get; set; }
        public DateTime? DATE_DELETED { get; set; }
        public DateTime? DATE_MODIFIED { get; set; }
    }
}
