/*
 * Pairs one MindBoxOffer with the category ids it belongs to; the offer writer emits a categoryId
 * for each id that is not Guid.Empty.
 */
using System;

namespace ralraRex.Dictionary.Server.GoodsForMindBox
{
    internal class GroupedOffer
    {
        public GroupedOffer(MindBoxOffer offer, Guid[] categories)
        {
            Offer = offer;
            CategoriesIds = categories;
        }
        
        public MindBoxOffer Offer { get; private set; }

        public Guid[] CategoriesIds { get; private set; }
    }
}
