/*
 * Pairs a non-null GOODS record, fixed at construction, with an AllowUpdate flag that stays
 * changeable afterwards.
 */
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Request.BusinessObjects;
using System;


namespace ralraRex.Invoice.BusinessObjects
{
    public class ImportGoods
    {
        GOODS goods;
        bool allowUpdate;
        public GOODS Goods
        {
            get { return goods; }
        }

        /// <summary>
        /// Разрешить обновлять данные существующего товара
        /// </summary>
        public bool AllowUpdate
        {
            get { return allowUpdate; }
            set { allowUpdate = value; }
        }

        public ImportGoods(GOODS g, bool allowUpdate)
        {
            // A null record is rejected with a plain Exception, and the field is never reassigned
            // afterwards, so Goods cannot return null.
            if (g == null)
            {
                throw new Exception("Не задан товар");
            }
            this.goods = g;
            this.allowUpdate = allowUpdate;
        }

        /// <summary>
        /// Delegates to the two-argument constructor, so the null check still runs and AllowUpdate
        /// starts as false.
        /// </summary>
        public ImportGoods(GOODS g) : this(g, false)
        {
        }

    }
}
