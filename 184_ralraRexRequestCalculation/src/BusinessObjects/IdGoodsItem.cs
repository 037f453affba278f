/*
 * Carries one goods item's numeric id, global Guid, classifier Guid and a minimum quantity. It has
 * no loading or validation of its own, so values come only from the four-argument constructor or
 * the setters.
 */
using System;

namespace ralraRex.Request.Calculation.BusinessObjects
{
    class IdGoodsItem
    {
        long id_goods;
        Guid id_goods_global;
        /// <summary>
        /// Backs the ID_GOODS_CLASSIFIER property.
        /// </summary>
        Guid id_goods_lassifier;
        decimal min_qty;

        public decimal MIN_QTY
        {
            get { return min_qty;}
            set { min_qty = value;}
        }
        public long ID_GOODS
        {
            get { return this.id_goods; }
            set { this.id_goods = value; }
        }
        public Guid ID_GOODS_GLOBAL
        {
            get { return this.id_goods_global; }
            set { this.id_goods_global = value; }
        }
        public Guid ID_GOODS_CLASSIFIER
        {
            get { return this.id_goods_lassifier; }
            set { this.id_goods_lassifier = value; }
        }
        public IdGoodsItem(long idGoods, Guid idGoodsGlobal, Guid idGoodsClassifier, decimal min_qty)
        {
            this.id_goods = idGoods;
            this.id_goods_global = idGoodsGlobal;
            this.id_goods_lassifier = idGoodsClassifier;
            this.min_qty = min_qty;
        }
        /// <summary>
        /// Leaves ID_GOODS and MIN_QTY at 0 and both Guids at Guid.Empty until the setters assign
        /// them.
        /// </summary>
        public IdGoodsItem()
        {
        }
    }
}
