/*
 * Server logic for adprice scale types. It copies one type's data to another id through a stored
 * procedure and looks up a type by its global GUID with Dapper.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.BusinessObjects;
using Dapper;

namespace ralraRex.Pricing.Server
{
	public class PRICING_ADPRICE_SCALE_TYPE_BL : BusinessLogicBase
	{
		public override DALCBase mainDALC
		{
            get { return _dalc; }
		}

		public void Copy(long originalId, long newId)
		{
			var dataService = new DataService_BL();
			// The two ids are written into the EXEC text as numbers, original first and new
			// second.
			dataService.Execute(string.Format("EXEC USP_PRICING_ADPRICE_SCALE_TYPE_COPY {0}, {1}", originalId, newId));
		}
        
        public PRICING_ADPRICE_SCALE_TYPE Get(Guid idGlobal)
        {
            const string SQL_QUERY = @"select * from PRICING_ADPRICE_SCALE_TYPE where ID_PRICING_ADPRICE_SCALE_TYPE_GLOBAL = @idGlobal";

            using (var connection = new SqlConnection(ConnectionStringProvider.Current.ConnectionString))
            {
                // Returns null when no row has this GUID, and SingleOrDefault throws if more than
                // one does.
                return connection.Query<PRICING_ADPRICE_SCALE_TYPE>(SQL_QUERY, new { idGlobal }).SingleOrDefault();
            }
        }

        private readonly PRICING_ADPRICE_SCALE_TYPE_DALC _dalc = new PRICING_ADPRICE_SCALE_TYPE_DALC();
	}
}
