/*
 * Passes loyalty program messages for the cashier; it derives directly from EventArgs, not from
 * the business event base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Сообщения программ лояльности кассиру (пустой набор — сообщений нет).
    /// </summary>
    public class ShowLoyaltyMessageEventArgs : EventArgs
    {
        public ShowLoyaltyMessageEventArgs(IEnumerable<ILoyaltyMessage> loyaltyMessages)
        {
            // Copies the sequence once, so later additions to the source are not seen; null
            // becomes an empty list, never null.
            LoyaltyMessages = loyaltyMessages != null ? loyaltyMessages.ToList() : new List<ILoyaltyMessage>();
        }

        public IEnumerable<ILoyaltyMessage> LoyaltyMessages { get; private set; }
    }
}
