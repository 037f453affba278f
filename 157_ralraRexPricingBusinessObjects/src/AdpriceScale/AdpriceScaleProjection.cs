/*
 * Holds one adprice scale as plain data: its key, priority, min, normal and max percents, an
 * operand string and its conditions. The constructor starts Conditions as an empty list, so it is
 * never null.
 */
using System.Collections.Generic;

namespace ralraRex.Pricing.BusinessObjects.AdpriceScale
{
    public class AdpriceScaleProjection
    {
        public AdpriceScaleProjection()
        {
            Conditions = new List<ConditionProjection>();
        }

        public long Id { get; set; }
        public int Priority{get;set;}
        public decimal MinPercent { get; set; }
        public decimal NormalPercent { get; set; }
        public decimal MaxPercent { get; set; }

        public string Operand { get; set; }

        public List<ConditionProjection> Conditions { get; set; }
    }
}
