/*
 * Supplies data access for the STORE_TYPE table through DALCBase, replacing the mapper with a
 * LowerMapper once the base constructor has run.
 */
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Типы складов справочника: таблица STORE_TYPE.
    /// </summary>
    public class STORE_TYPE_DALC : DALCBase
    {
        public STORE_TYPE_DALC()
            : base(typeof(STORE_TYPE), "STORE_TYPE")
        {
            mapper = new LowerMapper();
        }
    }
}
