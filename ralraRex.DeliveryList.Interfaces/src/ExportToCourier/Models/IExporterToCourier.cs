using System.Collections.Generic;

namespace ralraRex.DeliveryList.Interfaces.ExportToCourier.Models
{
    /// <summary>
    /// Sends the delivery lists, the e-shop's orders and the movings to the courier service.
    /// </summary>
    public interface IExporterToCourier
    {
        void ExportLists(IList<IDeliveryListProjection> lists);
        void ExportOrders(IList<IDeliveryListDocumentProjection> orders);
        void ExportInerfirmMovings(IList<IDeliveryListDocumentProjection> interfirmMovings);
    }
}
