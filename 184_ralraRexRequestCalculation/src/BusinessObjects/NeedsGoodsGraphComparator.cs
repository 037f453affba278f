/*
 * Static comparison functions for sorting NEED_GOODS_GRAPH lists: by QTY descending, by DATE
 * ascending and by REMAIN descending.
 */
using System;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    public class NeedsGoodsGraphComparator
    {
        public static int CompareByQtyDesc( NEED_GOODS_GRAPH x, NEED_GOODS_GRAPH y )
        {
            // Swapping the arguments gives descending order. For QTY 5 as x and 3 as y,
            // 3.CompareTo(5) is negative, so 5 sorts first.
            return y.QTY.CompareTo( x.QTY );
        }

        public static int CompareByDate(NEED_GOODS_GRAPH x, NEED_GOODS_GRAPH y)
        {
            return x.DATE.CompareTo(y.DATE);
        }

        public static int CompareByRemDesc(NEED_GOODS_GRAPH x, NEED_GOODS_GRAPH y)
        {
            return y.REMAIN.CompareTo(x.REMAIN);
        }
    }
}
