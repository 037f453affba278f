/*
 * Implements the region contract over SQL Server stored procedures through Dapper. Each method
 * opens its own SqlConnection from the connection-string provider and runs a single procedure. The
 * connection is disposed when the using block ends. No connection or transaction is shared between
 * calls, so they can be made in any order.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Data.Managers
{
    public class RegionDataManager : IRegionDataManager
    {
        private readonly IConnectionStringProvider _connectionStringProvider;

        public RegionDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            // With no provider passed, the ambient ConnectionStringProvider.Current is taken once,
            // at construction.
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        public RegionProjection Load(Guid idRegion)
        {
            RegionProjection result;
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                // SingleOrDefault returns null when the procedure returns no row and throws when
                // it returns more than one.
                result = conn.Query<RegionProjection>("dbo.USP_ESHOP_REGION_LOAD", new { ID_ESHOP_REGIONS_GLOBAL = idRegion }, commandType: System.Data.CommandType.StoredProcedure).SingleOrDefault();
            }
            return result;
        }

        public Guid Save(string regionXml)
        {
            Guid result;
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                // The first column of the procedure's result is read as the id; with no row this
                // returns Guid.Empty.
                result = conn.Query<Guid>("dbo.USP_ESHOP_REGION_SAVE", new { REGION_XML = regionXml }, commandType: System.Data.CommandType.StoredProcedure).SingleOrDefault();
            }
            return result;
        }

        public void Delete(Guid idRegion)
        {
            using (var conn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                conn.OpenConnection();
                // Any rows the procedure returns are read and discarded.
                conn.Query("USP_ESHOP_REGION_DEL", new { ID_ESHOP_REGIONS_GLOBAL = idRegion }, commandType: System.Data.CommandType.StoredProcedure);
            }
        }
    }
}
