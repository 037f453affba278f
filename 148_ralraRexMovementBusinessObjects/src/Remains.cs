/*
 * Adds a store id and four decimal reserve and quantity figures to a Lot. Nothing here computes or
 * checks them, so RESERVE_SELF, RESERVE_COMMON, QUANTITY_MAX and QUANTITY_REM hold whatever
 * callers assign, and all start at 0.
 */
using System;

namespace ralraRex.Movement.BusinessObjects
{
    [Serializable]
    public class Remains : Lot
    {
        private long _idStore;
        private decimal _reserveSelfQuantity;
        private decimal _reserveCommonQuantity;
        private decimal _qtyMax;
        private decimal _qtyRem;

        public Remains()
        {
        }

        /// <summary>
        /// The goods id, lot ids and quantity go to the Lot base, and only the store id is kept
        /// here. The reserve and remainder figures stay 0 until they are assigned.
        /// </summary>
        public Remains(long idGoods, long idLot, Guid idLotGlobal, decimal qty, long idStore)
            : base(idGoods, idLot, idLotGlobal, qty)
        {
            _idStore = idStore;
        }

        public long ID_STORE
        {
            get { return _idStore; }
            set { _idStore = value; }
        }

        /// <summary>
        /// Зарезервировано документом
        /// </summary>
        public decimal RESERVE_SELF
        {
            get { return _reserveSelfQuantity; }
            set { _reserveSelfQuantity = value; }
        }

        /// <summary>
        /// Используется единственным числом 
        /// </summary>
        public decimal QUANTITY_MAX
        {
            get { return _qtyMax; }
            set { _qtyMax = value; }
        }

        /// <summary>
        /// Единственный оставшийся остаток доступный
        /// </summary>
        public decimal QUANTITY_REM
        {
            get { return _qtyRem; }
            set { _qtyRem = value; }
        }

        /// <summary>
        /// Зарезервированое на стороне сервера остатками
        /// </summary>
        public decimal RESERVE_COMMON
        {
            get { return _reserveCommonQuantity; }
            set { _reserveCommonQuantity = value; }
        }
    }
}
