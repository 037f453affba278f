/*
 * Reads and writes wholesale bids and their lines in SQL Server through Dapper, and queries or
 * creates the interfirm movings tied to a bid. Public methods that take no connection open their
 * own from the injected provider and dispose it on return. Overloads that take a connection and
 * transaction leave commit and rollback to the caller. Save, UpdateRootReserves and Delete each
 * wrap their statements in one transaction that is rolled back, with the exception rethrown, on
 * any failure. Saving, the reserve refresh and moving creation run in stored procedures; this
 * class builds their parameters and maps the result sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.WholesaleBid.Data.Managers
{
    public class WholesaleBidDataManager : IWholesaleBidDataManager
    {
        /// <summary>
        /// Source of the connection string for every method that opens its own connection.
        /// </summary>
        private readonly IConnectionStringProvider _connectionStringProvider;

        /// <summary>
        /// A null provider falls back to ConnectionStringProvider.Current, so the parameterless
        /// form uses the shared default.
        /// </summary>
        public WholesaleBidDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        /// <summary>
        /// Shared by the public GetById and UpdateRootReserves; passing the transaction lets the
        /// read see rows written earlier in that same transaction.
        /// </summary>
        private WHOLESALE_BID GetById(SqlConnection connection, IDbTransaction transaction, Guid id, bool loadItems)
        {
            // Null when no row matches, and then Items is not loaded at all.
            var bid = connection.QueryFirstOrDefault<WHOLESALE_BID>("select * from dbo.WHOLESALE_BID where ID_WHOLESALE_BID = @id",
                new { id }, transaction);
            if (bid != null)
            {
                if (loadItems)
                {
                    // Lines are loaded only on request; otherwise Items keeps its default of null.
                    bid.Items = connection.Query<WHOLESALE_BID_ITEM>("select * from dbo.WHOLESALE_BID_ITEM where ID_WHOLESALE_BID = @id",
                        new { id }, transaction, true).ToList();
                }
            }
            return bid;
        }

        /// <summary>
        /// Opens a separate connection, so this lookup runs outside any transaction the caller
        /// holds.
        /// </summary>
        private Guid GetSystemUser()
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                // QueryFirst throws if no row has IS_SYSTEM = 1.
                return cn.QueryFirst<Guid>("select Cast(ID_USER as uniqueidentifier) from dbo.META_USER where IS_SYSTEM = 1");    
            }
        }

        /// <summary>
        /// True when at least one interfirm moving of base document type 58 refers to this bid,
        /// whatever its state.
        /// </summary>
        public bool IsInterfirmMovingsExists(Guid idBid)
        {
            const string sql = @"
select top 1 im.ID_INTERFIRM_MOVING
from dbo.INTERFIRM_MOVING im
where im.BASE_DOC_TYPE = 58 and im.ID_BASE_DOC = @idBid";
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                return cn.Query(sql, new { idBid }).Any();
            }
        }
        /// <summary>
        /// Narrower than IsInterfirmMovingsExists: only movings already sent or in state PROC
        /// count.
        /// </summary>
        public bool IsInterfirmMovingsProcOrGoodsSentExists(Guid idBid)
        {
            const string sql = @"
select top 1 im.ID_INTERFIRM_MOVING
from dbo.INTERFIRM_MOVING im
where im.BASE_DOC_TYPE = 58 and im.ID_BASE_DOC = @idBid and (im.GOODS_SENT = 1 OR im.DOCUMENT_STATE = 'PROC')";
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                return cn.Query(sql, new { idBid }).Any();
            }
        }
        public IList<Guid> GetSavedInterfirmMovingsIds(Guid idBid, bool withChilrendBids)
        {
            string sql;
            // With children, a temp table collects the bid's direct children plus the bid itself,
            // so grandchildren are left out. In both forms only unsent movings in state SAVE are
            // returned, as their global ids.
            if (withChilrendBids)
            {
                sql = @"
select ID_WHOLESALE_BID into #bids from dbo.WHOLESALE_BID where ID_PARENT = @idBid
insert into #bids values (@idBid)

select im.ID_INTERFIRM_MOVING_GLOBAL
from dbo.INTERFIRM_MOVING im join #bids as b on im.ID_BASE_DOC = b.ID_WHOLESALE_BID
where im.BASE_DOC_TYPE = 58 and im.GOODS_SENT = 0 and im.DOCUMENT_STATE = 'SAVE'
";
            }
            else
            {
                sql = @"
select im.ID_INTERFIRM_MOVING_GLOBAL
from dbo.INTERFIRM_MOVING im
where im.BASE_DOC_TYPE = 58 and im.ID_BASE_DOC = @idBid and im.GOODS_SENT = 0 and im.DOCUMENT_STATE = 'SAVE'";
            }

            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                return cn.Query<Guid>(sql, new { idBid }).ToList();
            }
        }

        /// <summary>
        /// The system user's id goes to the procedure as sender and is read over its own
        /// connection. The procedure returns two result sets, movings and then their lines.
        /// </summary>
        public IList<INTERFIRM_MOVING> CreateInterfirmMovings(SqlConnection connection, IDbTransaction transaction, Guid idBid, string idOrderExternal)
        {
            connection.OpenConnection();

            string sender = GetSystemUser().ToString();
            using (var reader = connection.QueryMultiple("dbo.USP_CONVERT_WHOLESALE_TO_INTERFIRM_MOVING", new { idBid, sender, idOrderExternal }, transaction, null, CommandType.StoredProcedure))
            {
                // Result sets of a grid reader must be read in order, so movings are read before
                // lines.
                var movings = reader.Read<INTERFIRM_MOVING>().ToList();
                var items = reader.Read<INTERFIRM_MOVING_ITEM>().ToList();

                // With no lines the method returns null, not an empty list, even when movings came
                // back.
                if (!items.Any())
                    return null;

                // Each line goes to the moving with the same global id. For example, movings A and
                // B with lines for A, A and B give A two lines and B one; a line matching no
                // moving is dropped.
                foreach (var moving in movings)
                {
                    var movingX = moving;
                    var itms = items.Where(x => x.ID_INTERFIRM_MOVING_GLOBAL == movingX.ID_INTERFIRM_MOVING_GLOBAL);
                    moving.Items.AddRange(itms);
                }

                return movings;
            }
        }

        /// <summary>
        /// Runs on the caller's connection and transaction and updates only the row with this id.
        /// </summary>
        public void ChangeStatus(IDbConnection connection, IDbTransaction transaction, Guid idBid, BidStatus status)
        {
            connection.Query("update dbo.WHOLESALE_BID set STATUS = @status where ID_WHOLESALE_BID = @idBid", new { idBid, status }, transaction);
        }

        /// <summary>
        /// Order matters: the procedure updates reserves, the root is reread in the same
        /// transaction so changeStatus sees those changes, then the status it set is written. A
        /// missing root gives a null bid, so changeStatus receives null and reading its status
        /// throws, which rolls back.
        /// </summary>
        public void UpdateRootReserves(Guid idRoot, out WHOLESALE_BID bid, Action<WHOLESALE_BID> changeStatus)
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                using (var tr = cn.BeginTransaction())
                {
                    try
                    {
                        cn.Execute("USP_WholesaleUpdateRootReserves", new { idRoot }, tr, null, CommandType.StoredProcedure);
                        bid = GetById(cn, tr, idRoot, true);
                        changeStatus(bid);
                        ChangeStatus(cn, tr, idRoot, bid.Status);
                        tr.Commit();
                    }
                    catch
                    {
                        tr.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Owns its connection and transaction and commits only when the inner Save returns without
        /// error.
        /// </summary>
        public void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items, IList<DocReserveItem> reserveItems)
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                using (var tr = cn.BeginTransaction())
                {
                    try
                    {
                        Save(bid, items, reserveItems, cn, tr);
                        tr.Commit();
                    }
                    catch
                    {
                        tr.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// The caller owns the transaction, and nothing is committed here. bid.Items is not read;
        /// lines travel only in the items argument.
        /// </summary>
        public void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items, IList<DocReserveItem> reserveItems, IDbConnection connection, IDbTransaction transaction)
        {
            if (bid == null)
                throw new ArgumentNullException("bid");
            if (connection == null)
                throw new ArgumentNullException("connection");

            // Only these header fields reach the procedure, with STATUS as its integer. A null
            // list goes as a null parameter instead of being serialized.
            var parameters = new
            {
                bid.ID_WHOLESALE_BID,
                bid.ID_PARENT,
                bid.BID_DATE,
                bid.BID_NUMBER,
                bid.COMMENT,
                bid.ID_P_LIST,
                bid.ID_RECIPIENT,
                bid.ID_HANDLER,
                bid.IS_AUTO,
                bid.STATUS,
                bid.REFUSAL_REASON,
                items = items == null ? null : items.SerializeAsStoredProcParameter(),
                reserveItems = reserveItems == null ? null : reserveItems.SerializeAsStoredProcParameter()
            };
            connection.Execute("dbo.USP_WholesaleBidSave", parameters, transaction, null, CommandType.StoredProcedure);
        }

        /// <summary>
        /// Always loads the bid's lines.
        /// </summary>
        public WHOLESALE_BID GetById(Guid idBid)
        {
            return GetById(idBid, true);
        }

        public List<WHOLESALE_BID> GetChildren(Guid idParentBid)
        {
            return GetChildren(idParentBid, true);
        }

        /// <summary>
        /// Passes no reserve lines and saves in a transaction of its own.
        /// </summary>
        public void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items)
        {
            Save(bid, items, null);
        }

        /// <summary>
        /// Passes no reserve lines and uses the caller's transaction.
        /// </summary>
        public void Save(WHOLESALE_BID bid, IList<WHOLESALE_BID_ITEM> items, IDbConnection connection, IDbTransaction transaction)
        {
            Save(bid, items, null, connection, transaction);
        }

        /// <summary>
        /// Reads on a fresh connection with no transaction.
        /// </summary>
        public WHOLESALE_BID GetById(Guid id, bool loadItems)
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                return GetById(cn, null, id, loadItems);
            }
        }

        /// <summary>
        /// Cancelled when the bid itself, or the bid FN_WHOLESALE_BID_GET_ROOT returns for it, has
        /// status -2. For example, a child in status 20 under a root in -2 fails the first check
        /// and passes the second; an unknown id yields null statuses and false.
        /// </summary>
        public bool IsCancelled(Guid idBid)
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();

                BidStatus? status = cn.QueryFirstOrDefault<BidStatus?>("select STATUS from dbo.WHOLESALE_BID where ID_WHOLESALE_BID = @idBid", new { idBid });
                // Returning here means the root query runs only when the bid itself is not
                // cancelled.
                if (status.HasValue && status.Value == BidStatus.Canceled)
                    return true;

                status = cn.QueryFirstOrDefault<BidStatus?>("select STATUS from dbo.WHOLESALE_BID where ID_WHOLESALE_BID = dbo.FN_WHOLESALE_BID_GET_ROOT(@idBid)", new { idBid });
                return status.HasValue && status.Value == BidStatus.Canceled;
            }
        }

        /// <summary>
        /// Deletes the request and its lines in one transaction (the delete action of 240).
        /// </summary>
        public void Delete(Guid idBid)
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                using (var tr = cn.BeginTransaction())
                {
                    try
                    {
                        // Lines are removed before the header; a failure in either statement rolls
                        // both back.
                        cn.Execute("delete from dbo.WHOLESALE_BID_ITEM where ID_WHOLESALE_BID = @idBid", new { idBid }, tr);
                        cn.Execute("delete from dbo.WHOLESALE_BID where ID_WHOLESALE_BID = @idBid", new { idBid }, tr);
                        tr.Commit();
                    }
                    catch
                    {
                        tr.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// A single update on its own connection, with no transaction.
        /// </summary>
        public void ChangeStatus(Guid idBid, BidStatus status)
        {
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                ChangeStatus(cn, null, idBid, status);
            }
        }

        /// <summary>
        /// Only direct children (matching ID_PARENT) are read. Each is loaded through the public
        /// GetById on a connection of its own while the outer connection stays open.
        /// </summary>
        public List<WHOLESALE_BID> GetChildren(Guid idParentBid, bool loadItems)
        {
            var children = new List<WHOLESALE_BID>();
            using (var cn = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                cn.OpenConnection();
                var ids = cn.Query<Guid>("select ID_WHOLESALE_BID from dbo.WHOLESALE_BID where ID_PARENT = @idParentBid", new { idParentBid });
                foreach (var id in ids)
                {
                    children.Add(GetById(id, loadItems));
                }
            }
            return children;
        }
    }
}
