/*
 * Everything MindBoxRepository.LoadData returns for one export: shop details, currencies,
 * categories and grouped offers, all read by MindBoxElementsCreator.
 */
using System.Collections.Generic;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    internal class MindBoxData
    {
        public MindBoxShop Shop { get; set; }

        public List<MindBoxCurrency> Currencies { get; set; }

        public List<MindBoxCategory> Categories { get; set; }

        public List<GroupedOffer> Offers { get; set; }
    }
}
