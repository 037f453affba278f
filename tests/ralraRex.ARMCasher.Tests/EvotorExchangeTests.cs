using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ralraRex.Cheque.Server;
using ralraRex.Evotor.Api;
using ralraRex.Evotor.Exchange;
using ralraRex.Evotor.Exchange.Interfaces;
using ralraRex.Evotor.Exchange.Managers;
using ralraRex.Evotor.Exchange.Models;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    /// <summary>
    /// The all-stores exchange with the cash-register cloud when the cloud cannot be reached: the
    /// error reaches the caller instead of the run ending as a success.
    /// </summary>
    public class EvotorExchangeTests
    {
        private class OneStore : IStoreDataManager
        {
            public readonly StoreProjection Store = new StoreProjection { Id = Guid.NewGuid(), ExternalId = "store-1", F3TailStoreId = 1 };

            public StoreProjection GetById(Guid id) { return Store; }
            public StoreProjection GetByExternalId(string externalId) { return Store; }
            public List<StoreProjection> GetAll() { return new List<StoreProjection> { Store }; }
            public void AddOrUpdate(List<StoreProjection> stores) { }
            public void Delete(Guid id) { }
            public void UpdateF3TailStore(Guid id, long f3TailStoreId) { }
            public void UpdateLastImportDocumentDate(Guid id, DateTime lastImportDocumentDate) { }
            public void UpdateLastExportTimestamp(Guid id, long lastExportTimestamp) { }
        }

        private static EvotorApiV1 UnreachableApi()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new EvotorApiV1("http://127.0.0.1:" + port, "token");
        }

        [Fact]
        public void AllStoresProductDeleteFailsWhenTheCloudCannotBeReached()
        {
            var exporter = new EvotorExporter(UnreachableApi(), new ProductDataManager(null), new OneStore(), new EvotorEnvironment(null));

            Assert.ThrowsAny<Exception>(() => exporter.ProductDeleteAsync(CancellationToken.None).Wait());
        }

        [Fact]
        public void AllStoresDocumentImportFailsWhenTheCloudCannotBeReached()
        {
            var importer = new EvotorImporter(UnreachableApi(), new OneStore(), new DeviceDataManager(null), new EmployeeDataManager(null),
                new ProductDataManager(null), new DocumentDataManager(null), new SessionDataManager(null), new CASH_SESSION_BL(null), new CHEQUE2_BL());

            Assert.ThrowsAny<Exception>(() => importer.DocumentImportAsync(null, null, CancellationToken.None).Wait());
        }
    }
}
