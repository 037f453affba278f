/*
 * Warning levels rising from None through Warn to Deny; None is 0.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Client.Goods
{
    public enum DocTypeSelectGoodsApCheckWarnLevel
    {
        None,
        Warn,
        Deny,
    }
}
