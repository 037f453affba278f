/*
 * Supplies a price-list repricing run with only those lots of a price list that arrived under one
 * acceptance act between legal entities. LoadLots reads the act's ID_LOT_TO values and the price
 * list's lots from dbo.USP_PListItemsForUpdate on the base class's lazy connection, then filters
 * the second set by the first and caches the result in _lots. GetTotalCount and GetLotProjections
 * both return that cached list, so whichever runs first does the database work, and the count
 * always matches the projections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.PList.Data.Interfaces;
using ralraRex.PList.Data.PriceUpdater;

namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Партии прайс-листа на переоценку, ограниченные партиями, которые пришли по акту приема-передачи
    /// между юр. лицами (ID_LOT_TO строк акта).
    /// </summary>
    public class InterfirmMovingLotEnumerator : BaseLotEnumerator, ILotEnumerator
    {
        private const string ActLotsSql =
            "SELECT I.ID_LOT_TO FROM dbo.INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM AS I " +
            "WHERE I.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL = @ID_ACT";

        private readonly Guid _idPriceList;
        private readonly Guid _idAcceptanceAct;
        /// <summary>
        /// Null until the first LoadLots call. After that it holds the filtered list, even when
        /// that list is empty, and this instance never reloads it.
        /// </summary>
        private List<LotProjection> _lots;

        public InterfirmMovingLotEnumerator(IConnectionStringProvider connectionStringProvider, TimeSpan timeout, Guid idPriceList, Guid idAcceptanceAct)
            : base(connectionStringProvider, timeout)
        {
            _idPriceList = idPriceList;
            _idAcceptanceAct = idAcceptanceAct;
        }

        protected override void InitializeTotalCountCommand(SqlCommand command)
        {
            // The count is taken from the selection itself (see GetTotalCount).
            throw new NotSupportedException();
        }

        public override int GetTotalCount(System.Threading.CancellationToken cancellationToken)
        {
            // The cancellation token is not consulted. The count is the size of the same list that
            // GetLotProjections returns.
            return LoadLots().Count;
        }

        public IEnumerable<LotProjection> GetLotProjections()
        {
            return LoadLots();
        }

        /// <summary>
        /// Партии прайс-листа на обновление (dbo.USP_PListItemsForUpdate), из которых оставлены партии акта;
        /// читаются один раз.
        /// </summary>
        private List<LotProjection> LoadLots()
        {
            if (_lots != null)
                return _lots;

            LazyConnection.Value.OpenConnection();
            HashSet<long> actLots = null;
            IEnumerable<LotProjection> listLots = null;
            // Both queries run in the same delegate, so the act's lots and the list's lots are
            // assigned together by one pass of it. _lots is set only after the wrapper returns.
            SqlDeadLockWrapper.Execute(LazyConnection.Value, 3, () =>
            {
                // A HashSet gives constant-time membership tests in Filter, and ID_LOT_TO values
                // repeated across act lines collapse to one.
                actLots = new HashSet<long>(LazyConnection.Value.Query<long>(ActLotsSql, new { ID_ACT = _idAcceptanceAct },
                    commandTimeout: (int)Timeout.TotalSeconds));
                listLots = LazyConnection.Value.Query<LotProjection>("dbo.USP_PListItemsForUpdate", new { ID_P_LIST = _idPriceList },
                    commandType: CommandType.StoredProcedure, commandTimeout: (int)Timeout.TotalSeconds);
            });

            _lots = Filter(listLots, actLots);
            return _lots;
        }

        /// <summary>Партии списка, пришедшие по акту, в порядке списка.</summary>
        internal static List<LotProjection> Filter(IEnumerable<LotProjection> listLots, ICollection<long> actLots)
        {
            // Keeps the list's order and any duplicates in it, and an act with no lines gives an
            // empty list. Example: list Ids 5, 7, 9 and act lots {7, 9, 11} give lots 7 and 9.
            return listLots.Where(l => actLots.Contains(l.Id)).ToList();
        }
    }
}
