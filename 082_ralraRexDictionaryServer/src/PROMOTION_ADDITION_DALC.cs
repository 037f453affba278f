/*
 * Loads the addition items of one promotion with Dapper from an item-list stored procedure,
 * mapping each row onto PROMOTION_ADDITION by column name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects.Promotion;
using System.Collections;
using System.Data;

namespace ralraRex.Dictionary.Server
{
    class PROMOTION_ADDITION_DALC : DALCBase
    {
	
        public PROMOTION_ADDITION_DALC()
            : base(typeof(PROMOTION_ADDITION))
        {
            this.mapper = new LowerMapper();
        }

        public IList List(string filter)
        {
            return null;
        }

        /// <summary>
        /// Any database error reaches the caller, as in the substitute loader.
        /// </summary>
        public List<PROMOTION_ADDITION> Load(long idPromotion, int type)
        {
            // The query result replaces this list; a procedure that returns no rows still yields
            // an empty list rather than null.
            var result = new List<PROMOTION_ADDITION>();
            try
            {
                // Dapper opens the closed connection for the query and closes it again; the using
                // block then disposes it.
                using (var c = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
                {
                    // type selects the kind of item the shared procedure returns; PROMOTION_BL
                    // passes 2 here and 1 to the substitute loader.
                    result = c.Query<PROMOTION_ADDITION>("dbo.USP_GET_GARRONEX_PROMOTION_ITEM_LIST", new {id_promotion = idPromotion, type = type}, commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (System.Exception)
            {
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
