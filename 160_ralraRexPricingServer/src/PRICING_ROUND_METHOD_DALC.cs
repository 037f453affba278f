using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Core;

namespace ralraRex.Pricing.Server
{
    /// <summary>
    /// Класс для работы с таблицей PRICING_ROUND_METHOD
    /// </summary>
    public class PRICING_ROUND_METHOD_DALC : DALCBase
    {
        /// <summary>
        /// Конструктор класса PRICING_ROUND_METHOD_DALC
        /// </summary>
        public PRICING_ROUND_METHOD_DALC()
            : base(typeof(object))
        {
            // This DALC is bound to object, not to an entity type, and is given no table name.
            mapper = new GoodMapper();
        }

    }
}
