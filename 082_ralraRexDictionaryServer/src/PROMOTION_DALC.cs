/*
 * Reads one promotion header with Dapper from a stored procedure keyed by promotion id, mapping
 * the single row by column name onto PROMOTION.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx;
using ralraRex.Dictionary.BusinessObjects.Promotion;
using System.Data;

namespace ralraRex.Dictionary.Server
{
	/// <summary>
    /// Продвижение
    /// </summary>
    public class PROMOTION_DALC : DALCBase
	{
        public PROMOTION_DALC()
            : base(typeof(PROMOTION))
		{
			// Installs a LowerMapper in the inherited mapper field when the object is built.
			mapper = new LowerMapper();
		}

		public IList List(string filter)
		{
			return null;
		}

		/// <summary>
		/// Never returns null: any error reaches the caller.
		/// </summary>
		public PROMOTION Load(long idPromotion)
		{
		    // This object is replaced by the query result before it is returned; on any error the
		    // method throws instead.
		    var result = new PROMOTION();
            try
            {
                // Dapper opens the closed connection for the query and closes it afterwards; the
                // using block disposes it.
                using (var c = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
                {
                    // Single throws when there are zero or several rows; the catch passes that on
                    // to the caller.
                    result = c.Query<PROMOTION>("dbo.USP_GET_GARRONEX_PROMOTION", new { id_promotion = idPromotion }, commandType: CommandType.StoredProcedure).Single();
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace intact.
                throw;
            }
            return result;
        }
   
        public void Delete(long itemId, bool deleting)
        {
        }

        public long Save(PROMOTION_ADDITION item)
        {
            return 0;
        }
	}
}
