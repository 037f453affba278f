/*
 * Declares asynchronous imports of stores, devices, employees and documents. Document import takes
 * an optional date range and can be narrowed to one store and, optionally, one device.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IEvotorImporter
    {
        Task StoreImportAsync(CancellationToken cancellationToken);

        Task DeviceImportAsync(CancellationToken cancellationToken);

        Task EmployeeImportAsync(CancellationToken cancellationToken);

        Task DocumentImportAsync(DateTime? dateFrom, DateTime? dateTo, CancellationToken cancellationToken);

        Task DocumentImportAsync(Guid storeId, Guid? deviceId, DateTime? dateFrom, DateTime? dateTo, CancellationToken cancellationToken);
    }
}
