/*
 * Message body carrying a list of stock remains items.
 */
using System.Collections.Generic;
using ralraRex.EShop.Core.Models.Remains;

namespace ralraRex.EShop.Core.Models.Messages
{
    public class RemainsMessage
    {
        public List<RemainsItem> Remains { get; set; }
    }
}
