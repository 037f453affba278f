/*
 * Reads and writes e-shop orders, their items and persons in SQL Server through Dapper, using
 * inline SQL or stored procedures keyed by the order id. The only shared state is the connection
 * string provider chosen in the constructor. Apart from the Save overloads that take a connection,
 * each method opens its own connection and disposes it before returning, so calls need no
 * particular order. Batch operations wrap order ids in an XML document and send its text as one
 * parameter; the inline SQL in IncrementOrderRound and SetReturnComment expands it with OPENXML
 * into a temporary table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using Dapper;
using ralraRex.EShop.Data.Interfaces;
using ralraRex.EShop.Data.Models;
using ralraRex.EShop.Interfaces.Interfaces;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.EShop.Data.Managers
{
    public class EShopOrderDataManager : IEShopOrderDataManager
    {
        /// <summary>
        /// Supplies the connection string for every connection this class opens; it is set once in
        /// the constructor and never changed.
        /// </summary>
        private readonly IConnectionStringProvider _connectionStringProvider;

        public EShopOrderDataManager(IConnectionStringProvider connectionStringProvider = null)
        {
            // A null argument falls back to ConnectionStringProvider.Current, so the parameterless
            // form uses the shared provider.
            _connectionStringProvider = connectionStringProvider ?? ConnectionStringProvider.Current;
        }

        /// <summary>
        /// Loads one order with its items and persons in a single round trip of three result sets.
        /// When no order row matches, it returns a new empty ESHOP_ORDER rather than null, so a
        /// miss must be detected from the returned fields. Item or person rows found without an
        /// order row are discarded.
        /// </summary>
        public ESHOP_ORDER Load(Guid idOrder)
        {
            const string sql = @"
SELECT * FROM dbo.ESHOP_ORDER WHERE ID_ESHOP_ORDER = @ID_ESHOP_ORDER
SELECT * FROM dbo.ESHOP_ORDER_ITEM WHERE ID_ESHOP_ORDER = @ID_ESHOP_ORDER
SELECT * FROM dbo.ESHOP_PERSON WHERE ID_ESHOP_ORDER = @ID_ESHOP_ORDER";

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                var dapper = connection.QueryMultiple(sql, new { ID_ESHOP_ORDER = idOrder });
                // The Read calls must follow the SELECT order in the batch. SingleOrDefault throws
                // if more than one order row matches the id.
                var order = dapper.Read<ESHOP_ORDER>().SingleOrDefault();
                var items = dapper.Read<ESHOP_ORDER_ITEM>().ToList();
                var persons = dapper.Read<ESHOP_PERSON>().ToList();

                if (order != null)
                {
                    if (items.Any())
                        order.Items.AddRange(items);

                    if (persons.Any())
                        order.Persons.AddRange(persons);
                    
                    return order;
                }
            }

            return new ESHOP_ORDER();
        }

        /// <summary>
        /// Runs the deferred-cheque procedure for the order. Any failure is logged and then
        /// rethrown with throw;, which keeps the original stack trace, so the caller still sees the
        /// exception.
        /// </summary>
        public void CreateDeferredCheque(Guid idOrder)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                try
                {
                    connection.Query("dbo.USP_CREATE_DEFERRED_CHEQUE_BY_ESHOP_ORDER", new { ID_ESHOP_ORDER = idOrder }, commandType: CommandType.StoredProcedure);
                }
                catch (Exception err)
                {
                    Logger.ErrorException(err);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets one status on several orders in a single procedure call. Each id becomes an
        /// ID_ESHOP_ORDER child of an XML root, and the document's InnerXml is passed as ORDERS,
        /// with the status passed as its integer value.
        /// </summary>
        public void ChangeStatus(OrderStatus status, params Guid[] idsOrder)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                var doc = new XmlDocument();
                var nodeRoot = doc.AddNode("XML", null);
                foreach (var idOrder in idsOrder)
                    nodeRoot.AddNode("ID_ESHOP_ORDER", idOrder);

                connection.Query("dbo.USP_ESHOP_ORDERS_CHANGE_STATUS", new { ORDERS = doc.InnerXml, STATUS = (int)status }, commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// Returns the ids of orders whose STATUS column equals the raw integer given, or an empty
        /// list when none match.
        /// </summary>
        public List<Guid> GetOrdersWithACertainStatus(int status)
        {
            List<Guid> result;

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                result = connection.Query<Guid>("SELECT ID_ESHOP_ORDER FROM dbo.ESHOP_ORDER WHERE STATUS = @STATUS", new { STATUS = status }).ToList();
            }

            return result;
        }

        /// <summary>
        /// Stores the raw text only when it parses as XML and contains an element named Документ at
        /// any depth; otherwise it returns without touching the database. LoadXml throws on text
        /// that is not well-formed XML, so such input raises an exception instead of being dropped.
        /// </summary>
        public void SaveIncomingData(string data)
        {
            var doc = new XmlDocument();
            // With no resolver, external resources referenced by the text are not fetched while it
            // is loaded.
            doc.XmlResolver = null;
            doc.LoadXml(data);

            if (doc.SelectSingleNode("//Документ") == null)
            {
                return;
            }

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                // The original string is stored, not the parsed document.
                connection.Query("INSERT INTO dbo.ESHOP_INCOMING_DATA (DATA) VALUES (@DATA)", new { DATA = data});
            }
        }

        /// <summary>
        /// Reads SEQ straight from the database. A null result means either that there is no order
        /// row or that the SEQ column is NULL.
        /// </summary>
        private int? GetOrderSeq(Guid idOrder)
        {
            int? seq;
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                seq = connection.QueryFirstOrDefault<int?>("select SEQ from dbo.ESHOP_ORDER where ID_ESHOP_ORDER = @idOrder", new { idOrder });
            }

            return seq;
        }

        private void UpdateBarcode(Guid idOrder, string barcode)
        {
            // A blank barcode is rejected before any connection is opened, so only non-empty codes
            // reach the update.
            if (string.IsNullOrWhiteSpace(barcode)) throw new ArgumentNullException("barcode");

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                connection.Execute("update dbo.ESHOP_ORDER set BARCODE = @barcode where ID_ESHOP_ORDER = @idOrder", new { idOrder, barcode });
            }
        }

        /// <summary>
        /// Finds orders whose reserve has expired and, in the same batch, increments their ROUND.
        /// Each call increments ROUND again for every order it returns, so this is not a read-only
        /// query.
        /// </summary>
        public IList<Guid> GetOrdersIdWithExpiredReserve()
        {
            IList<Guid> result;
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                // An order qualifies when its latest status-history row, ranked by ROUND then
                // INSERTED (both descending), has one of the listed statuses and is older than
                // RESERVE_HOURS. For example, with 24 hours and GETDATE at 12:00 on day 2, the
                // cutoff is 12:00 on day 1: a row inserted at 11:00 on day 1 is expired and one at
                // 13:00 is not. If dbo.ESHOP has no row, RESERVE_HOURS stays NULL, the comparison
                // is never true and no order is returned.
                const string sql = @"
DECLARE @RESERVE_HOURS SMALLINT
SET @RESERVE_HOURS = (SELECT TOP 1 RESERVE_TIME_HOURS FROM dbo.ESHOP)

SELECT SH.ID_ESHOP_ORDER
INTO #EXPIRED_ORDERS
FROM dbo.ESHOP_ORDER_STATUS_HISTORY AS SH
	JOIN (SELECT ID_ESHOP_ORDER, INSERTED, ROWNUM = ROW_NUMBER() OVER (PARTITION BY ID_ESHOP_ORDER ORDER BY ROUND DESC, INSERTED DESC)
		  FROM dbo.ESHOP_ORDER_STATUS_HISTORY) AS MR ON MR.ID_ESHOP_ORDER = SH.ID_ESHOP_ORDER AND MR.INSERTED = SH.INSERTED
WHERE ROWNUM = 1
	AND SH.STATUS IN (-20, 25, 29)
	AND DATEADD(HOUR, -@RESERVE_HOURS, GETDATE()) > SH.INSERTED

UPDATE O SET ROUND = ROUND + 1
FROM dbo.ESHOP_ORDER AS O
JOIN #EXPIRED_ORDERS AS EO ON EO.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER

SELECT * FROM #EXPIRED_ORDERS";

                // The ids read are those of the final SELECT from the temporary table.
                result = connection.Query<Guid>(sql).ToList();
            }

            return result;
        }

        /// <summary>
        /// Increments ROUND and refreshes DATE_MODIFIED for each listed order in one batch. The ids
        /// travel as XML and are parsed with SP_XML_PREPAREDOCUMENT and OPENXML into #ORDERS. The
        /// document handle is released before the update, and ids with no order row drop out of the
        /// join.
        /// </summary>
        public void IncrementOrderRound(params Guid[] idsOrder)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                var doc = new XmlDocument();
                var nodeRoot = doc.AddNode("XML", null);
                foreach (var idOrder in idsOrder)
                    nodeRoot.AddNode("ID_ESHOP_ORDER", idOrder);

                connection.Query(@"
    DECLARE @HDOC INT

	EXEC SP_XML_PREPAREDOCUMENT @HDOC OUTPUT, @ORDERS OUTPUT
		SELECT * INTO #ORDERS FROM OPENXML(@HDOC, '//ID_ESHOP_ORDER')
		WITH(ID_ESHOP_ORDER UNIQUEIDENTIFIER '.')
	EXEC SP_XML_REMOVEDOCUMENT @HDOC

	UPDATE O SET
		ROUND = ROUND + 1,
		DATE_MODIFIED = GETDATE()
	FROM dbo.ESHOP_ORDER AS O
	JOIN #ORDERS AS T
		ON T.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER", new { ORDERS = doc.InnerXml });
            }
        }

        /// <summary>
        /// Shared by Cancel and ReturnOrderCheque. Both run the cancellation procedure and differ
        /// only in whether a comment and an item XML are sent.
        /// </summary>
        private void Cancel(Guid idOrder, string comment, string itemsXml)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                connection.Query("dbo.USP_ESHOP_ORDER_CANCELLATION", new { ID_ESHOP_ORDER = idOrder, COMMENT = comment, ITEMS = itemsXml }, commandType: CommandType.StoredProcedure);
            }
        }

        /// <summary>
        /// Wraps the core Save in a transaction this method owns. It commits on success; on any
        /// exception it rolls back and rethrows, so no part of a failed save remains.
        /// </summary>
        public void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IList<ESHOP_PERSON> persons, bool fromBitrix, bool dontAddStatusHistory = false)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        Save(order, items, persons, connection, transaction, fromBitrix, dontAddStatusHistory);

                        transaction.Commit();
                    }
                    catch 
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Core save, usable inside a caller's transaction. The order, items and persons are each
        /// serialized to one parameter and the procedure does the writing; null item or person
        /// lists are sent as null. The transaction is not checked and may be null. Nothing is
        /// committed here, so the caller controls the commit.
        /// </summary>
        public void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IList<ESHOP_PERSON> persons, IDbConnection connection, IDbTransaction transaction, bool fromBitrix, bool dontAddStatusHistory = false)
        {
            if (order == null) throw new ArgumentNullException("order");
            if (connection == null) throw new ArgumentNullException("connection");

            connection.Execute("dbo.USP_ESHOP_ORDER_SAVE", new
            {
                ORDER = order.SerializeAsStoredProcParameter(),
                ITEMS = items == null ? null : items.SerializeAsStoredProcParameter(),
                PERSONS = persons == null ? null : persons.SerializeAsStoredProcParameter(),
                FROM_BITRIX = fromBitrix,
                DONT_ADD_STATUS_HISTORY = dontAddStatusHistory
            }, transaction, commandType: CommandType.StoredProcedure);
        }

        /// <summary>
        /// Forwards updateOnly as the fourth argument of the transaction-owning Save overload,
        /// which that overload takes as its first flag, with dontAddStatusHistory false.
        /// </summary>
        public void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IList<ESHOP_PERSON> persons, bool updateOnly)
        {
            Save(order, items, persons, updateOnly, false);
        }

        public void Save(ESHOP_ORDER order, IList<ESHOP_ORDER_ITEM> items, IDbConnection connection, IDbTransaction transaction)
        {
            // Saves within the caller's transaction with no persons and both flags false.
            Save(order, items, null, connection, transaction, false);
        }

        /// <summary>
        /// Finds an order by EXTERNAL_ID and returns null when none matches; QuerySingleOrDefault
        /// throws if several do. With loadItems, Items is replaced by the order's item rows;
        /// persons are never loaded here.
        /// </summary>
        public ESHOP_ORDER GetByExternalId(string id, bool loadItems)
        {
            ESHOP_ORDER result;
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                var order = connection.QuerySingleOrDefault<ESHOP_ORDER>("select * from dbo.ESHOP_ORDER where EXTERNAL_ID = @id", new { id });
                if (loadItems && order != null)
                    order.Items = connection.Query<ESHOP_ORDER_ITEM>("select * from dbo.ESHOP_ORDER_ITEM where ID_ESHOP_ORDER = @id", new { id = order.ID_ESHOP_ORDER }).ToList();

                result = order;
            }

            return result;
        }

        /// <summary>
        /// Looks up the order whose ID_WHOLESALE_BID equals the value dbo.FN_WHOLESALE_BID_GET_ROOT
        /// returns for idBid. A miss returns null, and items load only when loadItems is set, as in
        /// GetByExternalId.
        /// </summary>
        public ESHOP_ORDER GetByIdBid(Guid idBid, bool loadItems)
        {
            ESHOP_ORDER result;
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                var order = connection.QuerySingleOrDefault<ESHOP_ORDER>("select * from dbo.ESHOP_ORDER where ID_WHOLESALE_BID = dbo.FN_WHOLESALE_BID_GET_ROOT(@idBid)", new { idBid });
                if (loadItems && order != null)
                    order.Items = connection.Query<ESHOP_ORDER_ITEM>("select * from dbo.ESHOP_ORDER_ITEM where ID_ESHOP_ORDER = @id", new { id = order.ID_ESHOP_ORDER }).ToList();

                result = order;
            }

            return result;
        }

        /// <summary>
        /// Streams orders with any of the given statuses, each filled with its items and persons.
        /// Because this is an iterator, nothing runs until enumeration starts, not even the null
        /// check. The outer connection stays open until the caller finishes or disposes the
        /// enumerator.
        /// </summary>
        public IEnumerable<ESHOP_ORDER> GetOrdersByStatus(params OrderStatus[] statuses)
        {
            if (statuses == null) throw new ArgumentNullException("statuses");
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();
                // The statuses are cast to their integer values and joined into the IN list; for
                // example, two statuses with values 1 and 5 produce STATUS in (1, 5).
                string orderSql = string.Format("SELECT * FROM dbo.ESHOP_ORDER WHERE STATUS in ({0})", string.Join(", ", statuses.Cast<int>()));
                // buffered: false keeps the reader open on the outer connection while orders are
                // yielded, which is why each order's details are read over a separate connection.
                var orders = connection.Query<ESHOP_ORDER>(orderSql, buffered: false);
                foreach (var order in orders)
                {
                    const string sql = @"
SELECT * FROM dbo.ESHOP_ORDER_ITEM WHERE ID_ESHOP_ORDER = @ID_ESHOP_ORDER
SELECT * FROM dbo.ESHOP_PERSON WHERE ID_ESHOP_ORDER = @ID_ESHOP_ORDER";
                    using (var innerConnection = new SqlConnection(_connectionStringProvider.ConnectionString))
                    {
                        // The inner connection is not opened explicitly; Dapper opens a closed
                        // connection for the call and closes it afterwards.
                        var dapper = innerConnection.QueryMultiple(sql, new {ID_ESHOP_ORDER = order.ID_ESHOP_ORDER});
                        var items = dapper.Read<ESHOP_ORDER_ITEM>().ToList();
                        var persons = dapper.Read<ESHOP_PERSON>().ToList();

                        if (items.Count > 0)
                        {
                            order.Items.AddRange(items);
                        }
                        if (persons.Count > 0)
                        {
                            order.Persons.AddRange(persons);
                        }
                    }
                    yield return order;
                }
            }
        }

        /// <summary>
        /// Gives an order a barcode once, keeping any existing non-blank BARCODE. The code comes
        /// from the generator fed with SEQ, is set on the object and is then written to the
        /// database. For example, an order with SEQ 0 has its SEQ read from the table; if that
        /// returns 1234, NewCode(1234) is stored. If no row or a NULL SEQ is found, the method
        /// returns without a barcode.
        /// </summary>
        public void SetBarcode(ESHOP_ORDER order, IBarCodeGenerator barCodeGenerator)
        {
            if (order == null) throw new ArgumentNullException("order");
            if (barCodeGenerator == null) throw new ArgumentNullException("barCodeGenerator");
            if (!string.IsNullOrWhiteSpace(order.BARCODE)) return;

            var seq = order.SEQ;

            if(seq <= 0)
            {
                Logger.Trace("Select Seq. ID_ESHOP_ORDER = '{0}', EXTERNAL_ID = '{1}'", order.ID_ESHOP_ORDER, order.EXTERNAL_ID);

                var orderSeq = GetOrderSeq(order.ID_ESHOP_ORDER);
                if (orderSeq == null)
                {
                    Logger.Trace("Can't find ID_ESHOP_ORDER = '{0}', EXTERNAL_ID = '{1}'", order.ID_ESHOP_ORDER, order.EXTERNAL_ID);

                    return;
                }

                seq = orderSeq.Value;
            }

            order.BARCODE = barCodeGenerator.NewCode(seq);
            UpdateBarcode(order.ID_ESHOP_ORDER, order.BARCODE);
        }

        public void ChangeStatus(Guid idOrder, OrderStatus status)
        {
            // Single-order form of the batch ChangeStatus; the arguments are reordered to fit its
            // params signature.
            ChangeStatus(status, idOrder);
        }

        public bool HasProcInterfirmMoving(Guid idOrder)
        {
            bool result;

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                // The moving is found through a wholesale bid whose parent is the order's own bid.
                // It qualifies when its goods are sent or its state is PROC.
                const string sql = @"
SELECT 1 
FROM INTERFIRM_MOVING AS M
    JOIN dbo.WHOLESALE_BID AS W ON W.ID_WHOLESALE_BID = M.ID_BASE_DOC
	JOIN dbo.ESHOP_ORDER AS O ON O.ID_WHOLESALE_BID = W.ID_PARENT
WHERE O.ID_ESHOP_ORDER = @IdOrder
    AND (M.GOODS_SENT = 1 OR M.DOCUMENT_STATE = 'PROC')";

                // True when at least one matching moving row is returned. Several rows are allowed;
                // only the first is read.
                result = connection.QueryFirstOrDefault<int?>(sql, new { IdOrder = idOrder }) != null;
            }

            return result;
        }

        public void Cancel(Guid idOrder)
        {
            // Cancels with no comment and no item list.
            Cancel(idOrder, null, null);
        }

        /// <summary>
        /// Writes the same RETURN_COMMENT and a new DATE_MODIFIED to every listed order, using the
        /// same XML-to-#ORDERS expansion as IncrementOrderRound.
        /// </summary>
        public void SetReturnComment(string comment, params Guid[] idsOrder)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                var doc = new XmlDocument();
                var nodeRoot = doc.AddNode("XML", null);
                foreach (var idOrder in idsOrder)
                    nodeRoot.AddNode("ID_ESHOP_ORDER", idOrder);

                connection.Query<Guid>(@"
    DECLARE @HDOC INT

	EXEC SP_XML_PREPAREDOCUMENT @HDOC OUTPUT, @ORDERS OUTPUT
		SELECT * INTO #ORDERS FROM OPENXML(@HDOC, '//ID_ESHOP_ORDER')
		WITH(ID_ESHOP_ORDER UNIQUEIDENTIFIER '.')
	EXEC SP_XML_REMOVEDOCUMENT @HDOC

	UPDATE O SET
		RETURN_COMMENT = @COMMENT,
		DATE_MODIFIED = GETDATE()
	FROM dbo.ESHOP_ORDER AS O
	JOIN #ORDERS AS T
		ON T.ID_ESHOP_ORDER = O.ID_ESHOP_ORDER", new { ORDERS = doc.InnerXml, COMMENT = comment });
            }
        }

        public void ReturnOrderCheque(Guid idOrder, string comment, string itemsXml)
        {
            // Sends the comment and the item XML through the cancellation procedure that Cancel
            // also uses.
            Cancel(idOrder, comment, itemsXml);
        }

        /// <summary>
        /// Moves an order's items to READY or ELECTRONIC_DOCUMENT_IS_PROCESSED when their reserves
        /// cover their full quantity; any other status returns at once with no database call. Each
        /// statement collects matching item ids into #items and then updates their STATUS.
        /// </summary>
        public void ChangeItemsStatus(Guid idOrder, OrderItemStatus status)
        {
            string sql;
            switch (status)
            {
                case OrderItemStatus.READY:
                    // An item qualifies only when all of these hold: its STATUS is 1; it belongs
                    // to a bid whose parent is the order's bid, whose recipient differs from its
                    // handler and which has a processed interfirm moving; and the RESERVED amounts
                    // on those bid lines for the item's goods sum to its QUANTITY. For example,
                    // quantity 3 with reserves of 1 and 2 on two lines of the same goods sums to 3
                    // and is updated; reserves of 1 and 1 are not.
                    sql = @"
select
	i.ID_ESHOP_ORDER_ITEM
into #items
from dbo.ESHOP_ORDER o
	join dbo.WHOLESALE_BID b on b.ID_PARENT = o.ID_WHOLESALE_BID
	join dbo.ESHOP_ORDER_ITEM as i on i.ID_ESHOP_ORDER = o.ID_ESHOP_ORDER
	join dbo.WHOLESALE_BID_ITEM as bi on bi.ID_WHOLESALE_BID = b.ID_WHOLESALE_BID
	join dbo.P_LIST_GOODS_ITEM as pli on pli.ID_GOODS_GLOBAL = bi.ID_GOODS_GLOBAL and pli.ID_P_LIST_GOODS_ITEM = i.ID_P_LIST_GOODS_ITEM
where o.ID_ESHOP_ORDER = @ID_ESHOP_ORDER
	and b.ID_RECIPIENT <> b.ID_HANDLER
	and exists (select 1 from dbo.INTERFIRM_MOVING m where m.ID_BASE_DOC = b.ID_WHOLESALE_BID and m.DOCUMENT_STATE = 'PROC')
	and i.STATUS = 1
group by bi.ID_GOODS_GLOBAL, i.ID_ESHOP_ORDER_ITEM, i.QUANTITY
having sum(bi.RESERVED) = i.QUANTITY

update i set i.STATUS = @STATUS
from dbo.ESHOP_ORDER_ITEM as i
	join #items as t on t.ID_ESHOP_ORDER_ITEM = i.ID_ESHOP_ORDER_ITEM";
                    break;
                case OrderItemStatus.ELECTRONIC_DOCUMENT_IS_PROCESSED:
                    // The first branch counts reserves on bids moved between firms whose
                    // acceptance act is processed. The second counts bids where recipient and
                    // handler are the same and the bid status is in the listed set. UNION ALL keeps
                    // identical rows from both branches. An item is updated only when the
                    // summed reserve equals its quantity, and items with status -1 or 30 are
                    // skipped.
                    sql = @"
select
	i.ID_ESHOP_ORDER_ITEM
into #items
from (
	select 
		o.ID_ESHOP_ORDER,
		bi.ID_GOODS_GLOBAL,
		Quantity = sum(bi.RESERVED)
	from dbo.ESHOP_ORDER as o
		join dbo.WHOLESALE_BID as b on b.ID_PARENT = o.ID_WHOLESALE_BID and b.ID_RECIPIENT <> b.ID_HANDLER
		join dbo.WHOLESALE_BID_ITEM as bi on bi.ID_WHOLESALE_BID = b.ID_WHOLESALE_BID
	where o.ID_ESHOP_ORDER = @ID_ESHOP_ORDER and exists(
		select 1
		from dbo.INTERFIRM_MOVING as m
			join dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT as a on a.ID_INTERFIRM_MOVING_GLOBAL = m.ID_INTERFIRM_MOVING_GLOBAL and a.DOCUMENT_STATE = 'PROC'
		where m.ID_BASE_DOC = b.ID_WHOLESALE_BID
	)
	group by o.ID_ESHOP_ORDER, bi.ID_GOODS_GLOBAL
	union all
	select 
		o.ID_ESHOP_ORDER,
		bi.ID_GOODS_GLOBAL,
		Quantity = sum(bi.RESERVED)
	from dbo.ESHOP_ORDER as o
		join dbo.WHOLESALE_BID as b on b.ID_PARENT = o.ID_WHOLESALE_BID and b.ID_RECIPIENT = b.ID_HANDLER and b.STATUS in (25, 29)
		join dbo.WHOLESALE_BID_ITEM as bi on bi.ID_WHOLESALE_BID = b.ID_WHOLESALE_BID
	where o.ID_ESHOP_ORDER = @ID_ESHOP_ORDER
	group by o.ID_ESHOP_ORDER, bi.ID_GOODS_GLOBAL
	) as x
	join dbo.ESHOP_ORDER_ITEM as i on i.ID_ESHOP_ORDER = x.ID_ESHOP_ORDER and i.STATUS not in (-1, 30)
	join dbo.P_LIST_GOODS_ITEM as pli on pli.ID_GOODS_GLOBAL = x.ID_GOODS_GLOBAL and pli.ID_P_LIST_GOODS_ITEM = i.ID_P_LIST_GOODS_ITEM
group by x.ID_GOODS_GLOBAL, i.ID_ESHOP_ORDER_ITEM, i.QUANTITY
having sum(x.QUANTITY) = i.QUANTITY

update i set i.STATUS = @STATUS
from dbo.ESHOP_ORDER_ITEM as i
	join #items as t on t.ID_ESHOP_ORDER_ITEM = i.ID_ESHOP_ORDER_ITEM";
                    break;
                default:
                    return;
            }
            // There is no explicit open here; Dapper opens the closed connection for the batch.
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.Query(sql, new { ID_ESHOP_ORDER = idOrder, STATUS = (int)status });
            }
        }

        /// <summary>
        /// Runs the reserve-status procedure for the given order's items.
        /// </summary>
        public void SetReserveStatusForItems(Guid idOrder)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                connection.Execute("USP_ESHOP_SET_RESERVE_STATUS_FOR_ITEMS", new { ID_ESHOP_ORDER = idOrder }, commandType: CommandType.StoredProcedure);
            }
        }
        
        /// <summary>
        /// Returns the id of the cheque whose base document is the order and whose DOCUMENT_STATE
        /// is ESHOP. It returns Guid.Empty when none exists and throws when more than one does.
        /// </summary>
        public Guid GetIdDeferredChequeForOrder(Guid idOrder)
        {
            Guid result;

            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                const string sql = @"
SELECT ID_CHEQUE_GLOBAL
FROM dbo.CHEQUE
WHERE ID_DOCUMENT_BASE_GLOBAL = @IdOrder AND DOCUMENT_STATE = 'ESHOP'";

                result = connection.QuerySingleOrDefault<Guid>(sql, new { IdOrder = idOrder });
            }

            return result;
        }

        /// <summary>
        /// Deletes the order's reserve through a stored procedure keyed by the order id.
        /// </summary>
        public void DeleteReserve(Guid idOrder)
        {
            using (var connection = new SqlConnection(_connectionStringProvider.ConnectionString))
            {
                connection.OpenConnection();

                connection.Execute("USP_ESHOP_DELETE_RESERVE", new { ID_ESHOP_ORDER = idOrder }, commandType: CommandType.StoredProcedure);
            }
        }
    }
}
