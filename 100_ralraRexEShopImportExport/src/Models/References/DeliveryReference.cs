/*
 * Plain in-memory record linking a region, a service and a delivery price.
 */
using System;

namespace ralraRex.EShop.ImportExport.Models.References
{
    public class DeliveryReference
    {
        public Guid IdEshopRegionsGlobal { get; set; }
        public string Name { get; set; }
        public Guid IdService { get; set; }
        /// <summary>
        /// The price is kept as a string, not a number.
        /// </summary>
        public string PriceSal { get; set; }
    }
}
