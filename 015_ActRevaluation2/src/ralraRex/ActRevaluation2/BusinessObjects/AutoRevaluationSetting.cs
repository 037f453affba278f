/*
 * Settings holder: a boolean switch, three GUID lists and one quarantine store type GUID.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.ActRevaluation2.BusinessObjects
{
    public class AutoRevaluationSetting
    {
        public bool AutoRevaluationWithInvoiceProc { get; set; }
        /// <summary>
        /// The lists start null until assigned.
        /// </summary>
        public List<Guid> RevaluationControls { get; set; }
        public List<Guid> QuarantineControls { get; set; }
        public List<Guid> RevaluationStoreTypes { get; set; }
        public Guid QuarantineStoreType { get; set; }
    }
}
