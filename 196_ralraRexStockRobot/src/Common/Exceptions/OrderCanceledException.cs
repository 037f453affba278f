/*
 * Exception for a canceled order that carries the order's number. Its base message is left at the
 * default.
 */
using System;

namespace ralraRex.StockRobot.Common.Exceptions
{
    public class OrderCanceledException : Exception
    {
        public OrderCanceledException(int orderNumber)
        {
            OrderNumber = orderNumber;
        }

        public int OrderNumber { get; private set; }		
    }
}
