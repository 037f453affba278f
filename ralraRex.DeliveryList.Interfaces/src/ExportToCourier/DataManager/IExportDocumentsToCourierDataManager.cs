using System;
using System.Collections.Generic;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;

namespace ralraRex.DeliveryList.Interfaces.ExportToCourier.DataManager
{
    /// <summary>
    /// The documents of one kind changed since a database timestamp.
    /// </summary>
    public interface IExportDocumentsToCourierDataManager
    {
        IEnumerable<IDeliveryListDocumentProjection> GetDocumentsForExport(long timestamp);
    }
}
