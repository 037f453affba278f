/*
 * Holds one line of a movement request. It points to its header through ID_MOVEMENT_REQUEST_GLOBAL
 * and to a product through ID_GOODS_GLOBAL, with a decimal quantity.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица [MOVEMENT_REQUEST_ITEM] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class MOVEMENT_REQUEST_ITEM : IBaseRepl2Entity
    {
        public Guid ID_MOVEMENT_REQUEST_ITEM_GLOBAL { get; set; }

        public Guid ID_MOVEMENT_REQUEST_GLOBAL { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public decimal QUANTITY { get; set; }
    }
}
