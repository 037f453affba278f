using System.Data;
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Действующие вещества справочника: таблица SUBSTANCE.
    /// </summary>
    public class SUBSTANCE_DALC : DALCBase
    {
        public SUBSTANCE_DALC()
            : base(typeof(SUBSTANCE), "SUBSTANCE")
        {
            mapper = new LowerMapper();
        }

        /// <summary>
        /// Помечает вещество удалённым (deleting) или восстанавливает его (USP_SUBSTANCE_DEL).
        /// </summary>
        public void Delete(long itemId, bool deleting)
        {
            CustomDataService.ExecStoredProc("USP_SUBSTANCE_DEL",
                CustomDataService.CreateSqlParameter("@itemId", SqlDbType.BigInt, itemId),
                CustomDataService.CreateSqlParameter("@deleting", SqlDbType.Bit, deleting)).AsNonQuery();
        }
    }
}
