/*
 * Init and In take revaluation items; Post reports whether it produced a price.
 */
using ralraRex.ActRevaluation2.BusinessObjects;

namespace ralraRex.ActRevaluation2.Client
{
    internal interface IFindPrice4Goods
    {
        void Init(ACT_REVALUATION2_ITEM item);
        void In(ACT_REVALUATION2_ITEM goods);
        bool Post(out decimal price);
    }
}
