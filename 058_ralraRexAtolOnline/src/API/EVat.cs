/*
 * VAT kinds with explicit values that repeat the number in each name, e.g. vat120 = 120. none is
 * -1, which makes vat0 (0) the default value of the enum.
 */
using System.ComponentModel;

namespace ralraRex.AtolOnline.API
{
    public enum EVat
    {
        [Description("none")]
        none = -1,
        [Description("vat0")]
        vat0 = 0,
        [Description("vat10")]
        vat10 = 10,
        [Description("vat18")]
        vat18 = 18,
        [Description("vat110")]
        vat110 = 110,
        [Description("vat118")]
        vat118 = 118,
        [Description("vat20")]
        vat20 = 20,
        [Description("vat120")]
        vat120 = 120
    }
}
