using System.Data;
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Склады справочника: таблица STORE, чтение из MV_STORE.
    /// </summary>
    public class STORE_DALC : DALCBase
    {
        public STORE_DALC()
            : base(typeof(STORE), "STORE", "MV_STORE")
        {
            mapper = new LowerMapper();
        }

        /// <summary>
        /// Помечает склад удалённым (deleting) или восстанавливает его (USP_STORE_DEL).
        /// </summary>
        public void Delete(long itemId, bool deleting)
        {
            CustomDataService.ExecStoredProc("USP_STORE_DEL",
                CustomDataService.CreateSqlParameter("@itemId", SqlDbType.BigInt, itemId),
                CustomDataService.CreateSqlParameter("@deleting", SqlDbType.Bit, deleting)).AsNonQuery();
        }
    }
}
