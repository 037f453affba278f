/*
 * Holds one lot allocation under a movement request line. It refers to the line by
 * ID_MOVEMENT_REQUEST_ITEM_GLOBAL and to the lot by ID_LOT_GLOBAL, with a decimal quantity for
 * that lot.
 */
using ralraRex.Replication.Domain;
using System;

namespace ralraRex.Replication.Domain
{
    /// <summary>
    /// Таблица [MOVEMENT_REQUEST_ITEM_LOT] со стороны программного модуля (здесь только логика)
    /// </summary>
    public class MOVEMENT_REQUEST_ITEM_LOT : IBaseRepl2Entity
    {
        public Guid ID_MOVEMENT_REQUEST_ITEM_LOT_GLOBAL { get; set; }

        public Guid ID_MOVEMENT_REQUEST_ITEM_GLOBAL { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public decimal QUANTITY { get; set; }
    }
}
