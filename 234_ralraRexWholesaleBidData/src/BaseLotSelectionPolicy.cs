/*
 * Chooses stock lots to cover one bid line's quantity. SelectLots opens its own SQL connection and
 * walks the lots a subclass yields from GetEnumerable, in the order given. It takes from each lot
 * until the line's quantity is covered. With buffering on, one instance keeps the quantity left
 * per lot id across calls, so later lines of the same run do not count stock that an earlier line
 * already took. Cancellation is checked before the connection opens and again at every lot.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Server;
using ralraRex.WholesaleBid.Data.Interfaces;
using ralraRex.WholesaleBid.Data.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace ralraRex.WholesaleBid.Data {
  public abstract class BaseLotSelectionPolicy {
    protected readonly IConnectionStringProvider ConnectionStringProvider;

    /// <summary>
    /// Quantity still free per lot id after earlier selections by this instance; null unless
    /// buffering is on.
    /// </summary>
    protected readonly Dictionary<long, int> LotsQuantity;

    protected bool IsLotBuffering;

    protected BaseLotSelectionPolicy(
      bool isLotBuffering,
      IConnectionStringProvider connectionStringProvider) {
      IsLotBuffering = isLotBuffering;
      // A null provider falls back to the process-wide current provider.
      ConnectionStringProvider = connectionStringProvider ?? ralraRex.MetaData.Server.ConnectionStringProvider.Current;
      if (IsLotBuffering)
        LotsQuantity = new Dictionary<long, int>();
    }

    public List<SelectedLot> SelectLots(
      WHOLESALE_BID bid,
      WHOLESALE_BID_ITEM item,
      IEnumerable<Guid> stores,
      bool isAllowSelectionLessThanSupplierPrice,
      CancellationToken cancellationToken) {
      if (bid == null)
        throw new ArgumentNullException("bid");
      if (item == null)
        throw new ArgumentNullException("item");

      cancellationToken.ThrowIfCancellationRequested();

      var selectedLots = new List<SelectedLot>();
      var quantityRest = item.QUANTITY;

      // A zero or negative requested quantity returns an empty list without opening a connection.
      if (quantityRest <= 0)
        return selectedLots;

      using (var connection = new SqlConnection(ConnectionStringProvider.ConnectionString)) {
        connection.OpenConnection();

        foreach (var nextSelectedLot in GetEnumerable(connection, bid, item, stores, isAllowSelectionLessThanSupplierPrice)) {
          cancellationToken.ThrowIfCancellationRequested();
          // Once the line is covered the loop stops, so the remaining rows are not read.
          if (quantityRest == 0)
            break;

          var quantity = 0;
          // After a lot has been seen, its buffered remainder replaces the database quantity; a
          // remainder of 0 makes the lot be skipped.
          if (!IsLotBuffering || !LotsQuantity.TryGetValue(nextSelectedLot.IdLot, out quantity))
            quantity = nextSelectedLot.Quantity; // если ещё не обрабатывали - подставляем нормальное значение

          if (quantity > 0) {
            // E.g. a lot with 5 while 8 are still needed: 5 are taken, the buffer stores 0 for the
            // lot, and 3 remain for the next lot.
            var selectedQuantity = Math.Min(quantity, quantityRest);
            // The returned lot's Quantity is overwritten with the amount taken, not the amount
            // available.
            nextSelectedLot.Quantity = selectedQuantity;

            selectedLots.Add(nextSelectedLot);

            if (IsLotBuffering) {
              LotsQuantity[nextSelectedLot.IdLot] = quantity - selectedQuantity;
            }

            quantityRest -= selectedQuantity;
          }
        }
      }

      return selectedLots;
    }

    protected abstract IEnumerable<SelectedLot> GetEnumerable(
      System.Data.IDbConnection connection,
      WHOLESALE_BID bid,
      WHOLESALE_BID_ITEM item,
      IEnumerable<Guid> stores,
      bool isAllowSelectionLessThanSupplierPrice);

  }
}
