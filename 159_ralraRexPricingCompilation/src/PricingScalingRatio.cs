/*
 * Holds an integer numerator and denominator, both marked as data properties and table fields for
 * metadata mapping.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Compilation
{
    public class PricingScalingRatio
    {
        [DataPropertyAttribute]
        [TableField]
        public int NUMERATOR { get; set; }

        [DataPropertyAttribute]
        [TableField]
        public int DENOMINATOR { get; set; }
    }
}
