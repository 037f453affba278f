/*
 * Binds PRICING_ROUND_SCALE objects to the table of the same name through DALCBase and a
 * GoodMapper; being internal to the assembly, it is reached through PRICING_ROUND_SCALE_BL.
 */
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;


namespace ralraRex.Pricing.Server
{
    /// <summary>
    /// Класс DataAccessClassGenerator таблицы PRICING_ROUND_SCALE
    /// </summary>
    class PRICING_ROUND_SCALE_DALC : DALCBase
    {
        /// <summary>
        /// Конструктор класса PRICING_ROUND_SCALE_DALC
        /// </summary>
        public PRICING_ROUND_SCALE_DALC()
            : base(typeof(PRICING_ROUND_SCALE), "PRICING_ROUND_SCALE")
        {
            mapper = new GoodMapper();
        }
    }
}
