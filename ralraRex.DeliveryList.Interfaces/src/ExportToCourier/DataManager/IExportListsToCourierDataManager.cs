using System;
using System.Collections.Generic;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;

namespace ralraRex.DeliveryList.Interfaces.ExportToCourier.DataManager
{
    /// <summary>
    /// The delivery lists changed since a database timestamp.
    /// </summary>
    public interface IExportListsToCourierDataManager
    {
        IEnumerable<IDeliveryListProjection> GetListsForExport(long timestamp);
    }
}
