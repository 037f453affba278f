using System;
using System.Collections.Generic;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Сравнение партий остатков (STOCK_DETAIL) для списков, где один товар показывается один раз.
    /// </summary>
    public static class StockDetail
    {
        /// <summary>Партии одного товара (ID_GOODS_GLOBAL) считаются одинаковыми.</summary>
        public class StockDetailComparer : IEqualityComparer<STOCK_DETAIL>
        {
            public bool Equals(STOCK_DETAIL x, STOCK_DETAIL y)
            {
                if (ReferenceEquals(x, y))
                    return true;
                if (x == null || y == null)
                    return false;
                return x.ID_GOODS_GLOBAL == y.ID_GOODS_GLOBAL;
            }

            public int GetHashCode(STOCK_DETAIL obj)
            {
                return obj == null ? 0 : obj.ID_GOODS_GLOBAL.GetHashCode();
            }
        }
    }
}
