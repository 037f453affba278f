/*
 * One parsed sheet row: pharmacy and contract identifiers, the row's planned values and the
 * header's date range.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Models
{
    public class Entity
    {
        public string PharmacyCode { get; set; }

        public string PharmacyName { get; set; }

        public string MarketContractCode { get; set; }

        public string MarketContractName { get; set; }

        /// <summary>
        /// Only values from numeric cells are added.
        /// </summary>
        public List<PlannedValue> PlannedValues { get; set; }

        public string PlannedDateFrom { get; set; }

        public string PlannedDateTo { get; set; }
    }
}
