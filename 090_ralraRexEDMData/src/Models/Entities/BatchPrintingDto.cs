/*
 * A row of a batch-printing query that holds the report format, the DLL name and the default
 * parameters as plain strings.
 */
using System;

namespace ralraRex.EDM.Data.Models.Entities
{
    /// <summary>
    ///     Строка запроса BatchPrinting
    /// </summary>
    public class BatchPrintingDto
    {
        public string ReportFormat { get; set; }
        public string DllName { get; set; }
        public string DefaultParameters { get; set; }
    }
}
