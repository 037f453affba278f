/*
 * Declares two-way navigation over ES_COLLAPSE_GOODS_NEW records, with CanMovePrior and
 * CanMoveNext paired with MovePrior and MoveNext.
 */
using ralraRex.UnifiedReferenceBook.BusinessObjects;

namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views
{
    public interface IEsGoodsCollapseIterator
    {
        /// <summary>
        /// GetGoods and GetEs both return ES_COLLAPSE_GOODS_NEW.
        /// </summary>
        ES_COLLAPSE_GOODS_NEW GetGoods();
        ES_COLLAPSE_GOODS_NEW GetEs();
        bool CanMovePrior();
        bool CanMoveNext();
        void MovePrior();
        void MoveNext();
        void Refresh();
    }
}
