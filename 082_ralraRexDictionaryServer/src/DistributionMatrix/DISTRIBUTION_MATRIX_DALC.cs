/*
 * Runs the distribution-matrix stored procedures through Dapper. Every method opens its own
 * SqlConnection from the configured connection string and calls one procedure with an
 * anonymous-object parameter set; Dapper turns its property names into the procedure's parameter
 * names. The using block disposes the connection when the method ends, so no connection or
 * transaction is shared between calls. List and Load map result columns onto DISTRIBUTION_MATRIX
 * objects, while Save sends the whole item as XML and reads back a single long.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;


namespace ralraRex.Dictionary.Server.DistributionMatrix
{
    internal class DISTRIBUTION_MATRIX_DALC : DALCBase
    {
        public DISTRIBUTION_MATRIX_DALC()
            : base(typeof(ralraRex.Dictionary.BusinessObjects.DISTRIBUTION_MATRIX), "DISTRIBUTION_MATRIX", "MV_DISTRIBUTION_MATRIX")
        {
            mapper = new LowerMapper();
        }

        public IList List(string filter)
        {            
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.OpenConnection();

                // The filter string is passed unchanged as @Filter. ToList collects every row
                // before the connection is disposed, and an empty result gives an empty list
                // rather than null.
                var list = cn.Query<ralraRex.Dictionary.BusinessObjects.DISTRIBUTION_MATRIX>(
                    "dbo.PL_GOODS_DISTRIBUTION_MATRIX",
                    new
                    {
                        Filter = filter
                    },
                    commandType: CommandType.StoredProcedure
                ).ToList();
                
                return list;
            }
        }

        public ralraRex.Dictionary.BusinessObjects.DISTRIBUTION_MATRIX Load(long itemId)
        {
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.OpenConnection();

                // SingleOrDefault returns null when the procedure yields no row and throws
                // InvalidOperationException if it yields more than one, so an item id must match
                // at most one row.
                var row = cn.Query<ralraRex.Dictionary.BusinessObjects.DISTRIBUTION_MATRIX>(
                    "dbo.USP_GOODS_DISTRIBUTION_MATRIX_LOAD",
                    new
                        {
                            ItemId = itemId
                        },
                        commandType: CommandType.StoredProcedure
                    ).SingleOrDefault();

                return row;
            }
        }

        public IList<string> LoadGoodBarcodes(System.Guid good)
        {
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.OpenConnection();

                // The first column of each row is read as a string, giving one barcode per row for
                // the good passed as @G.
                var brcds = cn.Query<string>(
                    "dbo.USP_GOODS_DISTRIBUTION_MATRIX_BARCODES",
                    new
                    {
                        G = good
                    },
                    commandType: CommandType.StoredProcedure
                ).ToList();

                return brcds;
            }
        }


        public void Delete(long itemId, bool deleting)
        {
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.OpenConnection();

                // The untyped Query only executes the procedure, and any rows it returns are
                // discarded; the deleting flag is forwarded as @Deleting.
                cn.Query(
                    "dbo.USP_GOODS_DISTRIBUTION_MATRIX_DEL",
                        new
                        {
                            ItemId = itemId,
                            Deleting = deleting
                        },
                        commandType: CommandType.StoredProcedure
                    );
            }
        }


        public long Save(long userId, ralraRex.Dictionary.BusinessObjects.DISTRIBUTION_MATRIX item)
        {
            using (var cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.OpenConnection();

                // The item is serialised with ToXml and sent as @Data. SingleOrDefault yields the
                // first column of the only row, or 0 when the procedure returns no row, and throws
                // if it returns several.
                return cn.Query<long>(
                    "dbo.USP_GOODS_DISTRIBUTION_MATRIX_SAVE2",
                        new
                        {
                            UserId = userId,
                            Data = item.ToXml()
                        },
                        commandType: CommandType.StoredProcedure
                    )
                    .SingleOrDefault();
            }
        }
    }
}
