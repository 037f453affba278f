/*
 * Declares storage for store records, including soft deletion, linking to a long store id, and
 * saving each store's last document import date and last export timestamp.
 */
using System;
using System.Collections.Generic;
using ralraRex.Evotor.Exchange.Models;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IStoreDataManager
    {
        StoreProjection GetById(Guid id);

        StoreProjection GetByExternalId(string externalId);

        List<StoreProjection> GetAll();

        void AddOrUpdate(List<StoreProjection> stores);

        void Delete(Guid id);

        void UpdateF3TailStore(Guid id, long f3TailStoreId);

        void UpdateLastImportDocumentDate(Guid id, DateTime lastImportDocumentDate);

        void UpdateLastExportTimestamp(Guid id, long lastExportTimestamp);
    }
}
