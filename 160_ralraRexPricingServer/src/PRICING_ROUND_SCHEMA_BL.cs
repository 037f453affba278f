using System;
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data.SqlClient;
using ralraRex.Common.Params;


namespace ralraRex.Pricing.Server
{
    /// <summary>
    /// Бизнес-логика для работы со справочником схем округления PRICING_ROUND_SCHEMA
    /// </summary>
    public class PRICING_ROUND_SCHEMA_BL : BusinessLogicBase
    {
        private PRICING_ROUND_SCHEMA_DALC dalc = new PRICING_ROUND_SCHEMA_DALC();

        /// <summary>
        /// Default conscructor.
        /// </summary>
        public PRICING_ROUND_SCHEMA_BL()
        {
            // Reassigns the DALC that the field initializer already created, so each instance
            // constructs two.
            dalc = new PRICING_ROUND_SCHEMA_DALC();
        }

        /// <summary>
        /// Главный DALC класса BusinessLogicBase
        /// </summary>
        public override DALCBase mainDALC
        { get { return dalc; } }

        /// <summary>
        /// Хранимая процедура копирования схемы округления
        /// </summary>
        public void Copy(long originalId, long newId)
        {
            DataService_BL bl = new DataService_BL();

            // Both ids are formatted straight into the EXEC text. This is acceptable only because
            // they are longs. Argument order is source first, then target.
            bl.Execute(String.Format(
                @"EXEC {0} {1}, {2}",
                "USP_PRICING_ROUND_SCHEMA_COPY",
                originalId,
                newId));
        }
    }
}
