/*
 * Loads the substitute items of one promotion with Dapper from the same item-list stored procedure
 * the addition loader uses, mapping rows onto PROMOTION_SUBSTITUTE by column name.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects.Promotion;
using System.Collections;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;


namespace ralraRex.Dictionary.Server
{
    public class PROMOTION_SUBSTITUTE_DALC : DALCBase
    {
	
        public PROMOTION_SUBSTITUTE_DALC()
            : base(typeof(PROMOTION_SUBSTITUTE))
        {
            this.mapper = new LowerMapper();
        }

        public IList List(string filter)
        {
            return null;
        }

        /// <summary>
        /// As in the addition loader, database errors reach the caller.
        /// </summary>
        public List<PROMOTION_SUBSTITUTE> Load(long idPromotion, int type)
        {
            List<PROMOTION_SUBSTITUTE> result = new List<PROMOTION_SUBSTITUTE>();
            using (SqlConnection c = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                // SqlConnection itself has no OpenConnection method, so this is an extension
                // method; Dapper leaves an already open connection open, and the using block
                // closes it.
                c.OpenConnection();
                // PROMOTION_BL passes type 1 here, which separates substitutes from the additions
                // returned for type 2.
                result = c.Query<PROMOTION_SUBSTITUTE>("dbo.USP_GET_GARRONEX_PROMOTION_ITEM_LIST", new { id_promotion = idPromotion, type = type }, commandType: CommandType.StoredProcedure).ToList();
            }
            return result;
        }

        public void Delete(long itemId, bool deleting)
        {
        }

        public long Save(PROMOTION_SUBSTITUTE item)
        {
            return 0;
        }
    }
}
