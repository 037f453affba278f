using System;

namespace ralraRex.StockRobot.Rowa.Base
{
    /// <summary>
    /// Constants of the Rowa exchange.
    /// </summary>
    public static class RowaSettings
    {
        /// <summary>
        /// The date of a pack that carries no expiry date.
        /// </summary>
        public static readonly DateTime ZeroDate = DateTime.MinValue;

        /// <summary>
        /// How dates are written in the messages.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd";
    }
}
