/*
 * Shared constants: timeouts in milliseconds (60000 is one minute, 1000 one second), a system
 * option code, and a close-session time of 23:58.
 */
using System;

namespace AtolOnline.BusinessLogic
{
    public static class Format
    {
        public const int TimeoutCloseSession = 60000;

        public const int TimeoutLoadUnprocessedOrders = (1 * 1000);

        public const int TimeoutExchangeAtolOnline = (1 * 1000);

        public const int TimeoutSaveProcessedOrders = (1 * 1000);

        public const string SysOptionConstantCodeCloseSession = "ARM_CLOSE_SESSION_TIME";

        public static TimeSpan TimeCloseSession = new TimeSpan(23, 58, 0);
    }
}
