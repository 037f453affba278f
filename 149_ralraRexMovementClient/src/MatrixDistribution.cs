/*
 * Distributes stock lots across a list of receiving stores and builds one or more movement
 * documents for each store. Distribute gets the stores from the database. Then, store by store, it
 * fetches remains for the lots not yet placed, loads the matching movement items into the shared
 * static cache, and passes them to ValidateAndSave. ValidateAndSave packs them into movements and
 * saves each one on a background task. The quantity offered to a store is subtracted before the
 * next store is tried, and all save tasks are awaited before any leftover lots are put into one
 * final movement.
 */
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Movement.BusinessObjects;
using ralraRex.StockRobot;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using ralraRex.Interfaces;
using EEditMode = ralraRex.MetaData.Core.EEditMode;

namespace ralraRex.Movement.Client
{
    internal class MatrixDistribution
    {
        /// <summary>
        /// Save tasks started by ValidateAndSave. Distribute waits on all of them, so the
        /// createdMovements list is complete only after that wait.
        /// </summary>
        private readonly List<Task> docSaving = new List<Task>();

        /// <summary>
        /// CreateMovement replaces this controller with a fresh copy each time it starts a new
        /// movement, so the field changes during a distribution.
        /// </summary>
        public MatrixDistribution(MovementController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Sends the pending lots as XML, one ITEM element per entry, together with the target
        /// store. It maps the first result table to Remains, and these rows are the candidate
        /// quantities for that store.
        /// </summary>
        private static List<Remains> GetRemains(IEnumerable<Remains> remains, long idStoreTo)
        {
            var xml = ObjectXmlSerializer.ToXml(remains, "ITEM");

            var cmd = new SqlCommand
            {
                CommandTimeout = 600,
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_ROBOT_GET_REMAINS_BY_STORE"
            };
            cmd.Parameters.Add("@XML", System.Data.SqlDbType.NText).Value = xml.InnerXml;
            cmd.Parameters.Add("@ID_STORE_TO", System.Data.SqlDbType.BigInt).Value = idStoreTo;

            var ds = CustomDataService.Exec(cmd).AsDataSet();

            var loader = new SqlLoader<Remains>();

            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// Returns the remains for a from/to store pair, run through MultiServerBL and mapped from
        /// the first result table.
        /// </summary>
        public static List<Remains> GetRemainsByContractors(long idStoreFrom, long idStoreTo)
        {
            var cmd = new SqlCommand
            {
                CommandTimeout = 600,
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_ROBOT_GET_REMAINS_BY_CONTRACTORS"
            };

            cmd.Parameters.Add("@ID_STORE_TO", System.Data.SqlDbType.BigInt).Value = idStoreTo;
            cmd.Parameters.Add("@ID_STORE_FROM", System.Data.SqlDbType.BigInt).Value = idStoreFrom;

            var ds = MultiServerBL.RunSqlCommand(ref cmd);

            var loader = new SqlLoader<Remains>();

            return loader.GetList(ds.Tables[0]);
        }


        /// <summary>
        /// Returns an empty list for null or empty input, but null when the query gives no table or
        /// no rows. Distribute treats both cases as nothing to do.
        /// </summary>
        private static IList<Store> GetStores(ICollection<Remains> remains)
        {
            if (remains == null || remains.Count == 0)
                return new List<Store>();

            var cmd = new SqlCommand
            {
                CommandTimeout = 600,
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_ROBOT_GET_STORES_BY_MATRIX"
            };

            if (remains.Count == 0)
                cmd.Parameters.Add("@XML", System.Data.SqlDbType.NText).Value = System.DBNull.Value;
            else
            {
                var xml = ObjectXmlSerializer.ToXml(remains, "ITEM");
                cmd.Parameters.Add("@XML", System.Data.SqlDbType.NText).Value = xml.InnerXml;
            }

            var ds = MultiServerBL.RunSqlCommand(ref cmd);

            if (ds == null || ds.Tables.Count == 0 || (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 0))
                return null;

            var loader = new SqlLoader<Store>();

            return loader.GetList(ds.Tables[0]);
        }


        /// <summary>
        /// Uses the command's default timeout, while the other queries here allow 600 seconds.
        /// </summary>
        public static List<Store> GetMainStores()
        {
            var cmd = new SqlCommand
            {
                CommandType = System.Data.CommandType.StoredProcedure,
                CommandText = "USP_ROBOT_GET_MAIN_STORES"
            };

            var ds = MultiServerBL.RunSqlCommand(ref cmd);

            var loader = new SqlLoader<Store>();

            return loader.GetList(ds.Tables[0]);
        }

        /// <summary>
        /// The store list comes from the lots themselves. If GetStores finds none, the overload
        /// below returns null.
        /// </summary>
        public List<MOVEMENT> Distribute(List<Remains> forDistribute, IGridController controller)
        {
            return Distribute(forDistribute, GetStores(forDistribute), controller);
        }

        private MovementController _controller;

        /// <summary>
        /// Stores are tried in the given order, and the first store is also the target of the
        /// leftover movement.
        /// </summary>
        public List<MOVEMENT> Distribute(IList<Remains> forDistribute, IList<Store> stores, IGridController gridController)
        {
            if (stores == null || stores.Count == 0)
                return null;

            var createdMovements = new List<MOVEMENT>();
            var moveItems = new List<Remains>();

            // Works on copies, so the caller's QTY values are not reduced by the subtraction
            // below.
            var notDistributed = forDistribute.Select(x => x.Copy<Remains>()).ToList();

            foreach (var store in stores)
            {
                if (notDistributed.Count == 0) break;

                // The cache is static, so it is reset for each store and holds only the items for
                // the current target.
                movementItemsCach.Clear();
                var remains = GetRemains(notDistributed, store.ID_STORE);
                
                foreach (var item in _controller.LoadItems(remains, remains.Count > 0 ? remains[0].ID_STORE : 0, store.ID_STORE))
                {
                    // Keyed by ID_LOT_FROM but read in ValidateAndSave by ID_LOT. Dictionary.Add
                    // throws if two loaded items share a key.
                    movementItemsCach.Add(item.ID_LOT_FROM, item);
                }
                
                
                // Capacity per goods starts empty for each store, so the stock limit applies
                // within one store only.
                var loadCapacity = new Dictionary<long, decimal>();
                moveItems.AddRange(ValidateAndSave(remains, store, gridController, createdMovements, loadCapacity));
                // For a stock-robot store, distribution stops as soon as any lot has been left
                // over.
                if (StockRobot.RobotManager.Instance.IsStockRobot(store.ID_STORE) && moveItems.Count != 0) break;
                remains.ForEach(
                    rem =>
                    {
                        var fd = notDistributed.Find(x => x.ID_LOT == rem.ID_LOT);
                        if (fd == null) return;

                        // ValidateAndSave may already have capped rem.QTY, so only the amount
                        // actually offered is subtracted. Example: 10 left, 7 offered and
                        // RESERVE_SELF 3 leaves 3, which is not above the reserve, so the lot is
                        // dropped for later stores.
                        fd.QTY -= rem.QTY;
                        if (fd.QTY <= 0 || (fd.QTY <= rem.RESERVE_SELF)) notDistributed.Remove(fd);
                    });
            }

            Task.WaitAll(docSaving.ToArray());


            if (moveItems.Count != 0)
            {
                var rest = new MOVEMENT();

                // rest has no items when this argument is evaluated, so the store-from value
                // passed is 0. The store-to is the first store.
                rest.Items.AddRange(_controller.LoadItems(moveItems, rest.Items.Count > 0 ? rest.Items[0].ID_STORE_FROM : 0, stores.Count > 0 ? stores[0].ID_STORE : 0));
                rest.ID_STORE_FROM = rest.Items[0].ID_STORE_FROM;
                rest.ID_STORE_TO = stores[0].ID_STORE;
                // Leftovers go into a new document with a fresh global id and the KIL_D state. It
                // is edited as a new object and validated, but it is not added to the returned
                // list.
                rest.DOCUMENT_STATE = new DocumentState(EDocumentState.KIL_D).Mnemocode;
                rest.ID_MOVEMENT_GLOBAL = Guid.NewGuid();
                rest.DATE = DateTime.Now;
                _controller.ObjectEdit(rest, EEditMode.NEW_OBJ);
                _controller.ValidateItems(rest, false);
            }
            movementItemsCach.Clear();
            return createdMovements;
        }

        /// <summary>
        /// Packs one store's lots into a movement and returns the lots it could not place. Lots
        /// with zero QTY, or whose goods have no capacity left, are skipped and are neither
        /// returned nor retried. Lots that clash with an earlier item are copied and passed to a
        /// recursive call that starts a new movement, so clashing lots end up in separate
        /// documents.
        /// </summary>
        private IEnumerable<Remains> ValidateAndSave(ICollection<Remains> remains, Store storeTo, IGridController controller, List<MOVEMENT> createdMovements, Dictionary<long, decimal> loadCapacity)
        {
            if (remains.Count == 0)
                return new List<Remains>();

            MOVEMENT movement = null;

            var retryRemains = new List<Remains>();
            var notDistributedRemains = new List<Remains>();

            var checkedLinkedBarcodes = new Dictionary<string, LinkedBarcode>();
            var checkedLinkedGoods = new Dictionary<long, LinkedGoods>();

            foreach (var remain in remains)
            {
                if (remain.QTY == 0) continue;

                if (!loadCapacity.ContainsKey(remain.ID_GOODS))
                {
                    // Capacity comes from the first lot of a goods, and that lot's QTY is not
                    // capped. Example: max 20, on hand 5 and reserve 3 gives 12. A first lot of 15
                    // is added in full, leaving -3, so later lots of that goods are skipped.
                    var remainQuantity = remain.QUANTITY_MAX - remain.QUANTITY_REM - remain.RESERVE_COMMON;
                    loadCapacity.Add(remain.ID_GOODS, remainQuantity);
                }
                else
                {
                    if (loadCapacity[remain.ID_GOODS] <= 0)
                        continue;

                    // Later lots are trimmed to what is left. Example: capacity 4 and QTY 6
                    // becomes 4.
                    if ((loadCapacity[remain.ID_GOODS] - remain.QTY) < 0)
                        remain.QTY = loadCapacity[remain.ID_GOODS];
                }

                // The indexer throws if Distribute loaded no item for this lot at this store.
                var item = movementItemsCach[remain.ID_LOT];
                item.QUANTITY = remain.QTY;

                // Goods with no linked entry, no valid barcode, or an expiry date rejected for the
                // target store are returned as not distributed.
                if (!_controller.LinkedGoods.ContainsKey(item.ID_GOODS) || !_controller.LinkedGoods[item.ID_GOODS].HasValidBarcode ||
                    MovementItemUtils.IsInvalidExpirationDate(item.BEST_BEFORE, storeTo.ID_STORE))
                {
                    notDistributedRemains.Add(remain);
                    continue;
                }

                var linkedGoods = _controller.LinkedGoods[remain.ID_GOODS];

                movement = CreateMovement(storeTo.ID_STORE, controller, item.ID_STORE_FROM, movement);

                // A lot is added only if none of its barcodes is already in this movement and its
                // source lot is not already there. A stock-robot store also takes each goods once
                // per movement.
                if (!linkedGoods.Barcodes.Any(x => checkedLinkedBarcodes.ContainsKey(x.Value.Barcode)) && !MovementItemUtils.IsDuplicateLotFrom(movement, item))
                {
                    if (!(StockRobot.RobotManager.Instance.IsStockRobot(storeTo.ID_STORE) && checkedLinkedGoods.ContainsKey(remain.ID_GOODS)))
                    {
                        movement.Items.Add(item);
                        loadCapacity[remain.ID_GOODS] = loadCapacity[remain.ID_GOODS] - remain.QTY;
                        checkedLinkedGoods.Add(linkedGoods.IdGoods, linkedGoods);
                        foreach (var barcode in linkedGoods.Barcodes)
                        {
                            checkedLinkedBarcodes.Add(barcode.Key, barcode.Value);
                        }
                        continue;
                    }
                }

                retryRemains.Add(remain.Copy<Remains>());
            }

            // CreateMovement replaced _controller, and the recursive call below may replace it
            // again. The controller that loaded this movement is therefore captured for the task.
            var savingController = _controller;
            if (movement != null && movement.Items.Count > 0)
                docSaving.Add(Task.Factory.StartNew(() =>
                {
                    savingController.ValidateAndSave(movement);
                    // Tasks from several calls may run at once, so additions to the shared list
                    // are locked.
                    lock (createdMovements)
                    {
                        createdMovements.Add(movement);
                    }
                }));

            // The recursion ends when a call receives an empty list.
            notDistributedRemains.AddRange(ValidateAndSave(retryRemains, storeTo, controller, createdMovements,
                loadCapacity));

            return notDistributedRemains;
        }

        /// <summary>
        /// Makes a new movement only when this call has none yet, using a fresh controller copy
        /// bound to the grid controller. An existing movement is returned unchanged, even if
        /// idStoreFrom differs.
        /// </summary>
        private MOVEMENT CreateMovement(long idStoreTo, IGridController gridController, long idStoreFrom, MOVEMENT movement)
        {
            if (movement == null)
            {
                _controller = _controller.Copy(gridController);
                movement = (MOVEMENT)_controller.Load(null, EEditMode.NEW_OBJ);
                movement.ID_STORE_FROM = idStoreFrom;
                movement.ID_STORE_TO = idStoreTo;
                movement.DATE = DateTime.Now;
            }
            return movement;
        }

        /// <summary>
        /// Static, so it is shared by all instances. It holds the loaded items for the store being
        /// processed.
        /// </summary>
        private static readonly Dictionary<long, MOVEMENT_ITEM> movementItemsCach = new Dictionary<long, MOVEMENT_ITEM>();

    }
}
