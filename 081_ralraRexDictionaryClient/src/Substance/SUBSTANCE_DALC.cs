using ralraRex.Common;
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
    }
}
