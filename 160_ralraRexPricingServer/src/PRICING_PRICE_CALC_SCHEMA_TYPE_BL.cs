/*
 * Business logic for calculation schema types. It supplies the data access object to the base
 * class and copies a schema type through a stored procedure.
 */
using ralraRex.Common;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Server
{
    public class PRICING_PRICE_CALC_SCHEMA_TYPE_BL : BusinessLogicBase
    {
        PRICING_PRICE_CALC_SCHEMA_TYPE_DALC dalc = new PRICING_PRICE_CALC_SCHEMA_TYPE_DALC();

        public PRICING_PRICE_CALC_SCHEMA_TYPE_BL()
        {
            dalc = new PRICING_PRICE_CALC_SCHEMA_TYPE_DALC();
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Formats originalId and newId, in that order, into the schema type copy procedure's SQL
        /// text and runs it.
        /// </summary>
        public void Copy(long originalId, long newId)
        {
            ralraRex.MetaData.Server.DataService_BL bl =
                new MetaData.Server.DataService_BL();

            bl.Execute(
                string.Format("EXEC USP_PRICING_PRICE_CALC_SCHEMA_TYPE_COPY {0}, {1}",
                originalId,
                newId));
        }
    }
}
