/*
 * Declares reading incoming data records and updating the status of one record by its Guid.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.ImportExport.Models.IncomingData;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface IIncomingDataManager {
        IEnumerable<IncomingData> GetData();

        void UpdateStatus(Guid id);
    }
}
