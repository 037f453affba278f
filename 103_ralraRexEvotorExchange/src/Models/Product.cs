/*
 * One store lot as read by ProductDataManager, with goods, unit and price data.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.Evotor.Exchange.Models
{
    public class Product
    {
        /// <summary>
        /// Holds the lot's ID_LOT_GLOBAL; the goods id is IdGoods.
        /// </summary>
        public Guid Id { get; set; }

        public long IdGoods { get; set; }

        public long IdScalingRatio { get; set; }
        
        public string Name { get; set; }

        /// <summary>
        /// The shown queries select NULL for IsGroup, ParentId and ArticleNumber.
        /// </summary>
        public bool? IsGroup { get; set; }

        public Guid? ParentId { get; set; }

        public decimal Quantity { get; set; }

        public string InternalBarcode { get; set; }

        public string MeasureName { get; set; }

        public decimal TaxRate { get; set; }

        public decimal Price { get; set; }

        public decimal CostPrice { get; set; }

        public string Description { get; set; }

        public string ArticleNumber { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// Filled only by ProductDataManager.GetAll; otherwise it stays null.
        /// </summary>
        public List<string> Barcodes { get; set; }

        public bool IsKiz { get; set; }
    }
}
