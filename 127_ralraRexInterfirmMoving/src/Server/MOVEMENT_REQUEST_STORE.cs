using System.Collections.Generic;
using ralraRex.MetaData.Server;

namespace ralraRex.InterfirmMoving.Server
{
    /// <summary>
    /// Sender and receiver store keys for a request, each side with a main and a transit store.
    /// Unset keys stay 0, because long has no null here. The request loader fills these from the
    /// fourth result set.
    /// </summary>
    public class MOVEMENT_REQUEST_STORE
    {
        #region ПОЛЯ
        /// <summary>
        /// Ключ записи основного склада отправителя в таблице Dictionary.STORES
        /// </summary>
        private long _ID_STORE_FROM_MAIN;
        /// <summary>
        /// Ключ записи транзитного склада отправителя в таблице Dictionary.STORES
        /// </summary>
        private long _ID_STORE_FROM_TRANSIT;
        /// <summary>
        /// Ключ записи основного склада получателя в таблице Dictionary.STORES
        /// </summary>
        private long _ID_STORE_TO_MAIN;
        /// <summary>
        /// Ключ записи транзитного склада получателя в таблице Dictionary.STORES
        /// </summary>
        private long _ID_STORE_TO_TRANSIT;
        #endregion

        #region СВОЙСТВА
        #region MOVEMENT_REQUEST_STORE
        // Ключ записи основного склада отправителя в таблице Dictionary.STORES
        [DataProperty]
        public long ID_STORE_FROM_MAIN { get { return _ID_STORE_FROM_MAIN; } set { _ID_STORE_FROM_MAIN = value; } }
        // Ключ записи транзитного склада отправителя в таблице Dictionary.STORES
        [DataProperty]
        public long ID_STORE_FROM_TRANSIT { get { return _ID_STORE_FROM_TRANSIT; } set { _ID_STORE_FROM_TRANSIT = value; } }
        // Ключ записи основного склада получателя в таблице Dictionary.STORES
        [DataProperty]
        public long ID_STORE_TO_MAIN { get { return _ID_STORE_TO_MAIN; } set { _ID_STORE_TO_MAIN = value; } }
        // Ключ записи транзитного склада получателя в таблице Dictionary.STORES
        [DataProperty]
        public long ID_STORE_TO_TRANSIT { get { return _ID_STORE_TO_TRANSIT; } set { _ID_STORE_TO_TRANSIT = value; } }
        #endregion
        #endregion
    }
}
