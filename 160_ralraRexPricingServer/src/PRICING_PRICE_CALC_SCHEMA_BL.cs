/*
 * Business logic for price calculation schemas. Inserting a schema also adds its default formulas
 * unless told not to, and both writes run inside one transaction on the data access object's
 * provider. Copying a schema is delegated to a stored procedure.
 */
using System;
using System.Data.SqlClient;
using ralraRex.Common.ConfigSystem;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Pricing.Server
{
    public class PRICING_PRICE_CALC_SCHEMA_BL : BusinessLogicBase
    {
        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        private PRICING_PRICE_CALC_SCHEMA_DALC dalc
            = new PRICING_PRICE_CALC_SCHEMA_DALC();

        public DomainObject Insert(DomainObject aDomainObject, bool insertFormulas)
        {
            // The DALC writes the schema row on its provider's connection, so the transaction is
            // begun on that provider and the formula command is taken from it too.
            dalc.DbProvider.BeginTransaction();
            try
            {
                // The base insert returns an object that carries the newly generated schema id.
                DomainObject insertedObject = base.Insert(aDomainObject);

                if (insertFormulas)
                {
                    // The new id is written back onto the caller's object, which is what this
                    // method returns, and it is passed to the formula procedure.
                    int insertedId =
                        Convert.ToInt32((insertedObject as
                            PRICING_PRICE_CALC_SCHEMA).ID_PRICING_PRICE_CALC_SCHEMA);

                    (aDomainObject as PRICING_PRICE_CALC_SCHEMA).ID_PRICING_PRICE_CALC_SCHEMA
                        = Convert.ToInt64(insertedId);

                    // Creates the default formula set for the new schema id inside the same
                    // transaction.
                    SqlCommand cmd = (SqlCommand)dalc.DbProvider.GetCommand("exec pl_pricing_price_calc_entry_formula_insert_set @schema_id");
                    cmd.Parameters.Add(new SqlParameter("@schema_id",
                        (aDomainObject as PRICING_PRICE_CALC_SCHEMA).ID_PRICING_PRICE_CALC_SCHEMA));
                    cmd.ExecuteNonQuery();
                }
                dalc.DbProvider.CommitTransaction();
                return aDomainObject;
            }
            catch (Exception exc)
            {
                // Rolls back both the schema row and any formulas, then rethrows.
                dalc.DbProvider.RollBackTransaction();
                throw exc;
            }
        }

        /// <summary>
        /// Сохраняет схему, добавляя формулы, определенные по умолчанию
        /// </summary>
        /// <param name="aDomainObject"></param>
        /// <returns></returns>
        public override DomainObject Insert(DomainObject aDomainObject)
        {
            // Plain Insert always adds the default formulas.
            return Insert(aDomainObject, true);
        }

        /// <summary>
        /// Formats originalId and newId, in that order, into the copy procedure's SQL text and runs
        /// it through a fresh data service.
        /// </summary>
        public void Copy(long originalId, long newId)
        {
            ralraRex.MetaData.Server.DataService_BL bl =
                new MetaData.Server.DataService_BL();

            bl.Execute(
                string.Format("EXEC USP_PRICING_PRICE_CALC_SCHEMA_COPY {0}, {1}",
                originalId,
                newId));
        }
    }
}
