/*
 * Derives a revaluation act item's price from the other act items with the same goods, using an
 * IFindPrice4Goods accumulator: Init, then In for each match, then Post.
 */
using ralraRex.ActRevaluation2.BusinessObjects;

namespace ralraRex.ActRevaluation2.Client
{
    static class Price4GoodsFinder
    {
        public static decimal FindPrice4Goods(ACT_REVALUATION2 act, ACT_REVALUATION2_ITEM item, IFindPrice4Goods instance)
        {
            //Если цена ранее была изменена, то мы берем эту цену
            instance.Init(item);
            foreach (var i in act.Items)
                if (!ReferenceEquals(i, item) && i.ID_GOODS == item.ID_GOODS)
                    instance.In(i);
            decimal price;
            if (!instance.Post(out price))
                return item.OLD_PRICE;
            // For example, an accumulated price of 120 with NUMERATOR 1 and DENOMINATOR 10 gives
            // 120 * 1 / 10 = 12.
            return price * item.NUMERATOR / item.DENOMINATOR;
        }
    }
}
