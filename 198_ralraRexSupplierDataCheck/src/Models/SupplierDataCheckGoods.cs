/*
 * Plain data records for one goods item under supplier data checks: its id, flags, maximum price,
 * kind and VAT, plus a list of goods groups, each a Guid and a name.
 */
using System;
using System.Collections.Generic;

namespace ralraRex.SupplierDataCheck.Models
{
    public class SupplierDataCheckGoods
    {
        public long IdGoods { get; set; }
        
        public bool Important { get; set; }
        
        public decimal MaxPriceSal { get; set; }
        
        public string GoodsKind { get; set; }

        public decimal GoodsVat { get; set; }
        public bool IsKiz { get; set; }

        public List<SupplierDataCheckGoodsGroup> Groups
        {
            get { return _groups; }
        }

        /// <summary>
        /// Created once per instance and exposed read-only by Groups, so callers fill this same
        /// list in place instead of assigning a new one.
        /// </summary>
        private readonly List<SupplierDataCheckGoodsGroup> _groups = new List<SupplierDataCheckGoodsGroup>();
    }

    public class SupplierDataCheckGoodsGroup
    {
        public Guid IdGoodsGroup { get; set; }
        
        public string Name { get; set; }
    }
}
