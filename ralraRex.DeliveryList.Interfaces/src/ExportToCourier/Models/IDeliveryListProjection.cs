using System;

namespace ralraRex.DeliveryList.Interfaces.ExportToCourier.Models
{
    /// <summary>
    /// A row of the delivery lists sent to the courier service: a list with one of its documents.
    /// </summary>
    public interface IDeliveryListProjection
    {
        string Number { get; set; }
        DateTime Date { get; set; }
        string CourierName { get; set; }
        DateTime DocumentDate { get; set; }
        string DocumentNumber { get; set; }
        string DocumentBarcode { get; set; }
    }
}
