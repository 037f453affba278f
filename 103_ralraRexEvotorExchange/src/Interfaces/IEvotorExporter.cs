/*
 * Declares exports of products and quantities to Evotor and deletion of products there. Each
 * operation comes as two overloads, one taking a store Guid and one without it. The export calls
 * carry a change-only flag and a maximum element count, and every call takes a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IEvotorExporter
    {
        Task ProductExportAsync(Guid storeId, bool isOnlyСhange, bool isOnlyNotZero, int maxElementCount, CancellationToken cancellationToken);

        Task ProductExportAsync(bool isOnlyСhange, bool isOnlyNotZero, int maxElementCount, CancellationToken cancellationToken);

        Task ProductDeleteAsync(Guid storeId, CancellationToken cancellationToken);

        Task ProductDeleteAsync(CancellationToken cancellationToken);

        Task QuantityExportAsync(Guid storeId, bool isOnlyСhange, int maxElementCount, CancellationToken cancellationToken);

        Task QuantityExportAsync(bool isOnlyСhange, int maxElementCount, CancellationToken cancellationToken);
    }
}
