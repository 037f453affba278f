/*
 * Binds TRADE_NAME objects to the TRADE_NAME table through DALCBase, using LowerMapper as the
 * mapper.
 */
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Торговые наименования справочника: таблица TRADE_NAME.
    /// </summary>
    public class TRADE_NAME_DALC : DALCBase
    {
        public TRADE_NAME_DALC()
            : base(typeof(TRADE_NAME), "TRADE_NAME")
        {
            mapper = new LowerMapper();
        }
    }
}
