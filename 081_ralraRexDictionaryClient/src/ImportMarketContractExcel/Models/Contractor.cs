/*
 * Pharmacy found for an import row; its Id keys the contract's XML entries.
 */
using System;

namespace ralraRex.Dictionary.Client.ImportMarketContractExcel.Models
{
    public class Contractor
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }
    }
}
