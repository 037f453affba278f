/*
 * Operation names whose Description text matches each member name exactly. ToString() and a
 * Description read through reflection therefore give the same lowercase value, e.g. "sell_refund".
 */
using System.ComponentModel;

namespace ralraRex.AtolOnline.API
{
    public enum EOperation
    {
        [Description("sell")]
        sell,
        [Description("sell_refund")]
        sell_refund,
        [Description("sell_correction")]
        sell_correction,
        [Description("buy")]
        buy,
        [Description("buy_refund")]
        buy_refund,
        [Description("buy_correction")]
        buy_correction,
    }
}
