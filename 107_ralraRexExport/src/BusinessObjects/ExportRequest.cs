/*
 * Holds a date range and a contractor id list, matching the arguments of the contractor-filtered
 * export methods.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.Export.BusinessObjects
{
    public class ExportRequest
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public List<Guid> ContractorIds { get; set; }
    }
}
