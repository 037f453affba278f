/*
 * Product sent by SetProductsAsync as camelCase JSON. Reference and nullable fields left null are
 * dropped by the shared serializer, while Quantity, Price, CostPrice and AllowToSell are always
 * written and default to 0 or false.
 */
using System.Collections.Generic;

namespace ralraRex.Evotor.Api.Models
{
    public class EvotorProduct
    {
        public string Uuid { get; set; }
        public string Code { get; set; }
        public List<string> BarCodes { get; set; }
        public string Name { get; set; }
        public bool? Group { get; set; }
        public string ParentUuid { get; set; }
        public string Type { get; set; }
        public decimal Quantity { get; set; }
        public string MeasureName { get; set; }
        public string Tax { get; set; }
        public decimal Price { get; set; }
        public decimal CostPrice { get; set; }
        public bool AllowToSell { get; set; }
        public string Description { get; set; }
        public string ArticleNumber { get; set; }
    }
}
