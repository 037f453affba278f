/*
 * Reads and writes pricing conditions. GetById runs two queries on one connection, first the
 * condition and then its id rows. SaveCondition sends the condition's fields and serialized ids to
 * USP_PRICING_CONDITION_SAVE inside a transaction, committing on success and rolling back and
 * rethrowing on any exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Common;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using Dapper;

namespace ralraRex.Pricing.Server
{
    public class PRICING_CONDITION_BL: BusinessLogicBase
    {
        private readonly PRICING_CONDITION_DALC _dalc;

        public PRICING_CONDITION_BL()
            : base()
        {
            this._dalc = new PRICING_CONDITION_DALC();
        }

        public override DALCBase mainDALC
        {
            get { return this._dalc; }
        }

        /// <summary>
        /// Sends an unset foreign key as SQL NULL: 0 becomes null and 42 stays 42.
        /// </summary>
        private long? ZeroToNull(long value)
        {
            return value != 0 ? new long?(value) : null;
        }

        public PRICING_CONDITION GetById(long idCondition)
        {
            const string GET_CONDITION = "select * from PRICING_CONDITION where ID_PRICING_CONDITION = @id";
            const string GET_CONDITION_IDS = "select * from PRICING_CONDITION_IDS where ID_PRICING_CONDITION = @id";

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // SingleOrDefault returns null when no row matches and throws if several do.
                var condition = connection.Query<PRICING_CONDITION>(
                    GET_CONDITION, new { id = idCondition }).SingleOrDefault();

                // Id rows are loaded only for a found condition. A missing condition returns null,
                // and a found one without id rows gets an empty list.
                if (condition != null)
                {
                    condition.Ids =
                        new List<PRICING_CONDITION_IDS>(
                            connection.Query<PRICING_CONDITION_IDS>(
                                GET_CONDITION_IDS, new { id = idCondition }));
                }

                return condition;
            }
        }

        public void SaveCondition(PRICING_CONDITION condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            const string SQL_QUERY = "USP_PRICING_CONDITION_SAVE";

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                connection.OpenConnection();

                using (var tran = connection.BeginTransaction())
                {
                    try
                    {
                        // Only the five scale and schema keys pass through ZeroToNull, while the
                        // condition and parameter ids go as they are. A null Ids sends a null
                        // CONDITION_IDS, which differs from an empty list, which is serialized.
                        connection.Query(SQL_QUERY, new
                        {
                            ID_PRICING_CONDITION = condition.ID_PRICING_CONDITION,
                            ID_PRICING_CONDITION_PARAM = condition.ID_PRICING_CONDITION_PARAM,
                            COMPARE_TYPE = condition.COMPARE_TYPE,
                            PARAM_VALUE = condition.PARAM_VALUE,

                            ID_PRICING_ADPRICE_SCALE = ZeroToNull(condition.ID_PRICING_ADPRICE_SCALE),
                            ID_PRICING_EXTREME_ADPRICE_SCHEMA = ZeroToNull(condition.ID_PRICING_EXTREME_ADPRICE_SCHEMA),
                            ID_PRICING_PRICE_CALC_SCHEMA = ZeroToNull(condition.ID_PRICING_PRICE_CALC_SCHEMA),

                            TEXT = condition.TEXT,
                            PARAM_VALUE_REF = condition.PARAM_VALUE_REF,
                            ID_PRICING_ROUND_SCALE = ZeroToNull(condition.ID_PRICING_ROUND_SCALE),
                            ID_PRICING_MIN_ADPRICE_SCHEMA = ZeroToNull(condition.ID_PRICING_MIN_ADPRICE_SCHEMA),

                            CONDITION_IDS = condition.Ids == null ? null : condition.Ids.SerializeAsStoredProcParameter()
                        }, tran, true, null, System.Data.CommandType.StoredProcedure);

                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.Rollback();

                        throw;
                    }
                }
            }
        }
    }
}
