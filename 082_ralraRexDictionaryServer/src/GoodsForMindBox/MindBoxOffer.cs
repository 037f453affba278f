/*
 * Holds one goods row as mapped from the goods list procedure, before rows that share an Id are
 * merged. Available is fixed to true rather than read from data.
 */
using System;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    class MindBoxOffer
    {
        /// <summary>
        /// A goods item in several categories arrives as several rows that differ here; the
        /// repository collects these per Id.
        /// </summary>
        public Guid CategoryId { get; set; }
        public long Id { get; set; }
        public string Code { get; set; }
        public bool Available => true;
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsJNVLS { get; set; }
        public string Vendor { get; set; }
        public string VendorCountry { get; set; }
        public int TaxRate { get; set; }
        public string MNN { get; set; }
        public string AnalogsGroup { get; set; }
        public string Marginality { get; set; }
        public bool IsPrescription { get; set; }
    }
}
