/*
 * Contract that picks lots from the given stores for one bid line and returns them as SelectedLot
 * records.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ralraRex.WholesaleBid.Data.Models;

namespace ralraRex.WholesaleBid.Data.Interfaces
{
    public interface ILotSelectionPolicy
    {
        List<SelectedLot> SelectLots(WHOLESALE_BID bid, WHOLESALE_BID_ITEM item, IEnumerable<Guid> stores, bool isAllowSelectionLessThanSupplierPrice, CancellationToken cancellationToken);
    }
}
