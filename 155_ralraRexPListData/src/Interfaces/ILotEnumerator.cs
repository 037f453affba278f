/*
 * Disposable source of lots for price updates: one call yields the lot projections and another
 * counts them, taking a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ralraRex.PList.Data.PriceUpdater;

namespace ralraRex.PList.Data.Interfaces
{
    public interface ILotEnumerator : IDisposable
    {
        IEnumerable<LotProjection> GetLotProjections();
        int GetTotalCount(CancellationToken cancellationToken);
    }
}
