using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;


namespace ralraRex.Pricing.Server
{
    /// <summary>
    /// Класс DataAccessClassGenerator таблицы PRICING_ROUND_SCHEMA
    /// </summary>
    class PRICING_ROUND_SCHEMA_DALC : DALCBase
    {
        /// <summary>
        /// Конструктор класса PRICING_ROUND_SCHEMA_DALC
        /// </summary>
        public PRICING_ROUND_SCHEMA_DALC()
            : base(typeof(PRICING_ROUND_SCHEMA), "PRICING_ROUND_SCHEMA")
        {
            // Binds the PRICING_ROUND_SCHEMA table to its entity type and uses GoodMapper for
            // mapping.
            mapper = new GoodMapper();
        }
    }
}
