using ralraRex.Common;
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
    }
}
